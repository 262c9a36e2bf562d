/*
 * Keeps BlReport objects in an ArrayList and exposes that list as a non-generic IList, mostly by
 * passing each call straight to the list. LoadReportsOfGroup fills the list from the first table
 * the data layer returns for a group, using the language held by the SecurityCache. ToString joins
 * the loaded descriptions into one string. Enumeration goes through a private enumerator that
 * reads the same list by index.
 */
using System;
using System.Collections;
using System.Data;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;
using System.Text;

namespace StoreManApp.BusinessLayer
{
    /// <summary>
    /// Verzameling van BlReport business objecten
    /// </summary>
    public class BlReports : BusinessObjectBase , IFormattable, IList, ICollection, IEnumerable
    {
        /// <summary>
        /// Backing store for every list member. The list accepts any object, but ToString casts
        /// each element to BlReport.
        /// </summary>
        protected ArrayList theList;
        public BlReports()
        {
            theList = new ArrayList();
        }


        /// <summary>
        /// Ignores format and formatProvider and appends each Description followed by one space.
        /// Two reports "A" and "B" give "A B " with a trailing space, and an empty list gives an
        /// empty string. An element that is not a BlReport makes the cast throw.
        /// </summary>
        public new string  ToString(string format, IFormatProvider formatProvider)
        {
            StringBuilder localBuilder = new StringBuilder();
            for (int x = 0 ; x < theList.Count ; ++x)
            {
                localBuilder.Append(((BlReport) theList[x]).Description);            
                localBuilder.Append(" ");
            }

            return localBuilder.ToString();
        }

        /// <summary>
        /// Walks the owning collection's live list by position instead of a copy. Items added or
        /// removed during a foreach change what the following MoveNext calls return, and no change
        /// is detected.
        /// </summary>
        private class BlReportsEnumetator : IEnumerator
        {
            protected int nIndex;
            protected BlReports theReports;

            public BlReportsEnumetator(BlReports theReports)
            {
                this.theReports = theReports;
                // -1 puts the cursor before the first item, so the first MoveNext moves it to
                // index 0.
                nIndex = -1;
            }

            #region IEnumerator Members

            public void Reset()
            {
                nIndex = -1;
            }

            public object Current
            {
                get
                {
                    // Reading Current before the first MoveNext, or after MoveNext has returned
                    // false, throws IndexOutOfRangeException.
                    if ((nIndex < 0) || (nIndex >= theReports.theList.Count))
                    {
                        throw new System.IndexOutOfRangeException("Index out of range");
                    }
                    return theReports.theList[nIndex];
                }
            }

            public bool MoveNext()
            {
                // Each call moves the index forward, even past Count. Only Reset brings it back to
                // -1.
                nIndex = nIndex + 1;
                if (nIndex < theReports.theList.Count)
                {
                    return (true);
                }
                return (false);
            }
            #endregion

        }
        public bool IsReadOnly
        {
            get { return false; }
        }

        public object this[int index]
        {
            get
            {
                return this.theList[index];
            }
            set
            {
                this.theList[index] = value;
            }
        }

        public void RemoveAt(int index)
        {
            this.theList.RemoveAt(index);
        }

        public void Insert(int index, object value)
        {
            this.theList.Insert(index, value);
        }

        public void Remove(object value)
        {
            this.theList.Remove(value);
        }

        public bool Contains(object value)
        {
            if (this.theList.Contains(value))
            {
                return true;
            }
            return false;
        }

        public void Clear()
        {
            this.theList.Clear();
        }

        public int IndexOf(object value)
        {
            return this.theList.IndexOf(value);
        }

        /// <summary>
        /// Returns the position where the item was stored, as ArrayList.Add does.
        /// </summary>
        public int Add(object value)
        {
            return this.theList.Add(value);
        }


        #region ICollection Members

        public bool IsFixedSize
        {
            get { return theList.IsFixedSize; }
        }

        /// <summary>
        /// Reports false, while SyncRoot still hands out the inner list's sync object for callers
        /// to lock on.
        /// </summary>
        public bool IsSynchronized
        {
            get { return false ; }
        }

        public int Count
        {
            get { return theList.Count; }
        }

        public void CopyTo(Array array, int index)
        {
            theList.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get { return theList.SyncRoot; }
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return new BlReportsEnumetator(this);
        }

        #endregion

        /// <summary>
        /// Replaces the collection's contents with the reports of one group and always returns
        /// true. Errors from the data layer propagate as exceptions.
        /// </summary>
        public bool LoadReportsOfGroup(int nGroupId)
        {
            // Clearing first means a second call does not append to the previous group's reports.
            Clear();
            StoreManApp.DataLayer.DlReport theDlReport; // Proxy
            DataSet theDs;

            SecurityCache theSecurityCache = SecurityCache.GetInstance();

            theDlReport = new StoreManApp.DataLayer.DlReport();
            // Descriptions come back in the session's language, taken from the SecurityCache
            // singleton.
            theDlReport.Language = theSecurityCache.LanguageId;
            theDs = theDlReport.LoadReportsOfGroup(nGroupId);
            BlReport theReport;
            foreach (DataRow theRow in theDs.Tables[0].Rows)
            {
                theReport = new BlReport();
                // Each DBNull column becomes 0 for numbers or an empty string for text. Some
                // column names differ from the property names: FunctionId reads ReportFunctionId,
                // Description reads StrValue, DescriptionLong reads DescLong and ReportTypeCode
                // reads RepTypeCode.
                theReport.ReportId = (theRow["ReportId"] is System.DBNull) ? 0 : (int)theRow["ReportId"];
                theReport.ReportCode = (theRow["ReportCode"] is System.DBNull) ? string.Empty : (string)theRow["ReportCode"];
                theReport.ReportFileName = (theRow["ReportFileName"] is System.DBNull) ? String.Empty : (string)theRow["ReportFileName"];
                theReport.FunctionId = (theRow["ReportFunctionId"] is System.DBNull) ? 0 : (int)theRow["ReportFunctionId"];
                theReport.GroupId = (theRow["GroupId"] is System.DBNull) ? 0 : (int)theRow["GroupId"];
                theReport.ReportSelCritModule = (theRow["ReportSelCritModule"] is System.DBNull) ? string.Empty : (string)theRow["ReportSelCritModule"];
                theReport.ReportSelCritOptie = (theRow["ReportSelCritOptie"] is System.DBNull) ? string.Empty : (string)theRow["ReportSelCritOptie"];
                theReport.ReportSelCritCode = (theRow["ReportSelCritCode"] is System.DBNull) ? 0 : (int)theRow["ReportSelCritCode"];
                theReport.ReportDisplaySeq = (theRow["ReportDisplaySeq"] is System.DBNull) ? 0 : (int)theRow["ReportDisplaySeq"];
                theReport.Description = (theRow["StrValue"] is System.DBNull) ? string.Empty : (string)theRow["StrValue"];
                theReport.DescriptionLong = (theRow["DescLong"] is System.DBNull) ? string.Empty : (string)theRow["DescLong"];
				theReport.ReportTypeCode = (theRow["RepTypeCode"] is System.DBNull) ? string.Empty : (string)theRow["RepTypeCode"];
                Add(theReport);
            }
            return (true);
        }


    }
}
