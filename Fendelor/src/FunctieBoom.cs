/*
 * Builds a WinForms TreeView of function groups and functions from the data layer, and keeps its
 * checkboxes in step with a DataTable of function ids. The TreeView constructor loads all group
 * rows for the cached language, adds the parentless ones as roots, and AddChilds fetches each
 * group's child groups and functions recursively. Setting VinkFunctiesTabel checks the matching
 * function leaves and recomputes their ancestors. Reading it rebuilds the table from the checked
 * leaves. tvFuncties_AfterCheck spreads a user's check down to descendants and up to ancestors.
 * The parameterless constructor sets none of the tree, table or data set these paths use.
 */
using System;
using System.Windows.Forms;
using System.Data;
using LORROLIO.Support.BusinessLayer;

namespace StoreManApp
{
  /// <summary>
  /// Class om het boomoverzicht van de functies te tonen.
  /// </summary>
  /// <since>NOV06</since>
  public class FunctieBoom
  {
    private System.Windows.Forms.TreeView tvFuncties;
    private DataTable dtVinkFuncties;

    /// <summary>
    /// Holds every group row; VulTvFuncties only uses rows whose FunctionGroupParentId is null as
    /// roots.
    /// </summary>
    private DataSet dsFuncGroup = null; // table:FunctionGroupDesc, all fields
    private int nLanguageId;
    /// <summary>
    /// The image index also marks the node kind: later code treats a leaf as a function only when
    /// its ImageIndex equals IMFUNCTIE.
    /// </summary>
    private int IMGROEP = 0;
    private int IMFUNCTIE = 1;

    public FunctieBoom()
    {
      nLanguageId = -1;
    }

    public FunctieBoom(TreeView tv)
    {
      tvFuncties = tv;
      dtVinkFuncties = null;
      SecurityCache sc = SecurityCache.GetInstance();
      // The same language id is passed to every data-layer query, so the labels come in one
      // language.
      nLanguageId = sc.LanguageId;

      dsFuncGroup = BlFuncGrp.GetFuncGroupDataSet(nLanguageId);

      this.VulTvFuncties(tvFuncties);
    }

    #region Properties
    /// <summary>
    /// The table must have an int FunctionId column. The getter adds one-value rows, so FunctionId
    /// must also be its first column.
    /// </summary>
    public DataTable VinkFunctiesTabel
    {
      get
      {
        // The tree is the source here: the getter overwrites the table's contents on every read.
        this.ZoekVinkjes();
        return dtVinkFuncties;
      }
      set
      {
        dtVinkFuncties = value;
        this.ZetVinkjes();
      }
    }
    #endregion

    private void VulTvFuncties(TreeView tv)
    {

      tv.BeginUpdate();
      tv.Nodes.Clear();
      int nNdNr = 0;
      string sName;

      foreach (DataRow row in dsFuncGroup.Tables["FunctionGroupDesc"].Rows)
      {
        if (Convert.IsDBNull(row["FunctionGroupParentId"]))
        {
          // For example, id 5 with StrValue "Verkoop" gives the label "Verkoop (5)".
          sName = (string.Format("{1} ({0})", row["FunctionGroupId"].ToString(), row["StrValue"].ToString()));
          nNdNr = tv.Nodes.Add(new TreeNode(sName));
          tv.Nodes[nNdNr].ImageIndex = IMGROEP;
          tv.Nodes[nNdNr].SelectedImageIndex = IMGROEP;
          // The cast unboxes, so FunctionGroupId must come back as an int and not another numeric
          // type.
          tv.Nodes[nNdNr].Tag = (int)row["FunctionGroupId"];
          AddChilds(tv.Nodes[nNdNr], row);
        }
      }
      tv.EndUpdate();
      tv.ExpandAll();

    }

    private void AddChilds(TreeNode PNode, DataRow row)
    {
      if (Convert.IsDBNull(row["FunctionGroupId"]))
        return;
      DataSet dsChildFuncGrps;
      DataSet dsChildFunc;
      string sName;
      int nPID = Convert.ToInt32(row["FunctionGroupId"]);
      // Each group costs two queries, one for child groups and one for functions, so build time
      // grows with the number of groups.
      dsChildFuncGrps = BlFuncGrp.GetChildFunctGroups(nPID, nLanguageId);

      dsChildFunc = BlFunc.GetChildFunctions(nPID, nLanguageId);
      if ((dsChildFuncGrps.Tables["FunctionGroupDesc"].Rows.Count == 0) && (dsChildFunc.Tables["BoFunctionDesc"].Rows.Count == 0))
        return;

      int nNdNr = 0;
      // Child groups come before functions under each parent, and each group's subtree is built
      // depth-first before its next sibling.
      foreach (DataRow childrow in dsChildFuncGrps.Tables["FunctionGroupDesc"].Rows)
      {
        sName = (string.Format("{1} ({0})", childrow["FunctionGroupId"], childrow["StrValue"]));
        nNdNr = PNode.Nodes.Add(new TreeNode(sName));
        PNode.Nodes[nNdNr].ImageIndex = IMGROEP;
        PNode.Nodes[nNdNr].SelectedImageIndex = IMGROEP;
        PNode.Nodes[nNdNr].Tag = (int)childrow["FunctionGroupId"];
        AddChilds(PNode.Nodes[nNdNr], childrow);
      }

      foreach (DataRow childrow in dsChildFunc.Tables["BoFunctionDesc"].Rows)
      {
        sName = (string.Format("{1} ({0})", childrow["FunctionId"], childrow["StrValue"]));
        nNdNr = PNode.Nodes.Add(new TreeNode(sName));
        PNode.Nodes[nNdNr].ImageIndex = IMFUNCTIE;
        PNode.Nodes[nNdNr].SelectedImageIndex = IMFUNCTIE;
        PNode.Nodes[nNdNr].Tag = (int)childrow["FunctionId"];
      }

      // The nodes keep only strings and ints, so the child data sets are not needed after this.
      dsChildFuncGrps.Clear();
      dsChildFuncGrps.Dispose();
      dsChildFunc.Clear();
      dsChildFunc.Dispose();
    }

    private void ZetVinkjes()
    {
      foreach (TreeNode tn in tvFuncties.Nodes)
      {
        vinkRecursief(tn);
      }
    }

    private void vinkRecursief(TreeNode treeNode)
    {
      // Only leaves are examined. An empty group is also a leaf, but its image index skips it, so
      // it is never checked here.
      if (treeNode.Nodes.Count == 0)
      {
        if (treeNode.ImageIndex == IMFUNCTIE)
        {
          int nFuncId = (int)treeNode.Tag;
          treeNode.Checked = false;
          foreach (DataRow row in dtVinkFuncties.Rows)
          {
            int nTempId = (int)row["FunctionId"];
            if (nFuncId == nTempId)
            {
              treeNode.Checked = true;
              // A root's FullPath equals its Text. Any difference means the node has a parent
              // whose state must be recomputed.
              if (treeNode.FullPath != treeNode.Text)
              {
                this.CheckParentNodes(treeNode);
              }
              break;
            }
          }
          // Unchecked leaves also recompute their parents, so a group checked before this call is
          // cleared when one of its functions is missing from the table.
          if (!treeNode.Checked && treeNode.FullPath != treeNode.Text)
          {
            this.CheckParentNodes(treeNode);
          }
        }
      }
      else
      {
        foreach (TreeNode tn in treeNode.Nodes)
          vinkRecursief(tn);
      }
    }
    public void tvFuncties_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
      // Setting Checked in code raises AfterCheck with action Unknown. Skipping it stops the
      // recursive updates below from re-entering this handler.
      if (e.Action != System.Windows.Forms.TreeViewAction.Unknown)
      {
        if (e.Node.Nodes.Count > 0)
        {
          /* Calls the CheckChildNodes method recursively. */
          this.CheckChildNodes(e.Node);
        }
        // node is de werkelijke node
        // indien fullpath ongelijk aan de text die de node bevat
        // dan heeft de node een parent
        // deze moet op checked worden gezet
        if (e.Node.FullPath != e.Node.Text)
        {
          this.CheckParentNodes(e.Node);
        }
      }
    }

    /// <summary>
    /// Verwerk alle subnodes. Er wordt een recursieve aanroep gebruikt.
    /// </summary>
    /// <param name="tn">De te bewerken treenode.</param>
    private void CheckChildNodes(System.Windows.Forms.TreeNode tn)
    {
      foreach (System.Windows.Forms.TreeNode ctn in tn.Nodes)
      {
        ctn.Checked = tn.Checked;
        if (ctn.Nodes.Count > 0)
        {
          /* Calls the CheckChildNodes method recursively.*/
          this.CheckChildNodes(ctn);
        }
      }
    }

    /// <summary>
    /// Herrekent het checked attribuut voor de parent nodes hier van uit gaande dat
    /// alle leaves wel behandeld zijn.
    /// </summary>
    /// <param name="tn">De te bewerken treenode.</param>
    private void CheckParentNodes(System.Windows.Forms.TreeNode tn)
    {
      // The parent is checked only if all its direct children are checked. For example, with 2 of
      // 3 functions checked, the group is unchecked, and the change then climbs toward the root.
      bool bAllChecked = true;
      System.Windows.Forms.TreeNode ptn = tn.Parent;
      foreach (System.Windows.Forms.TreeNode ttn in ptn.Nodes)
      {
        if (ttn.Checked == false)
        {
          bAllChecked = false;
          break;
        }
      }

      if (bAllChecked)
      {
        ptn.Checked = true;
      }
      else
      {
        ptn.Checked = false;
      }
      if (ptn.FullPath != ptn.Text)
      {
        this.CheckParentNodes(ptn);
      }
    }

    private void ZoekVinkjes()
    {
      int nAantal = dtVinkFuncties.Rows.Count;
      // Rows are deleted back to front. Deleting a row that was only added removes it from the
      // collection, which would shift later indexes in a forward loop.
      for (int i = nAantal - 1; i >= 0; i--)
      {
        dtVinkFuncties.Rows[i].Delete();
      }
      foreach (TreeNode tn in tvFuncties.Nodes)
      {
        this.zoekvinkjesRecursief(tn);
      }
    }
    private void zoekvinkjesRecursief(TreeNode treeNode)
    {
      if (treeNode.Nodes.Count == 0)
      {
        if (treeNode.ImageIndex == IMFUNCTIE && treeNode.Checked)
        {
          int nFuncId = (int)treeNode.Tag;
          this.dtVinkFuncties.Rows.Add(new object[] { nFuncId });
        }
      }
      else
      {
        foreach (TreeNode tn in treeNode.Nodes)
          this.zoekvinkjesRecursief(tn);

      }
    }
  }
}
