/*
 * Shows short text notices in small pop-up panels stacked at the lower right of the primary
 * screen's working area, each for a limited time. Callers use AddMessage from any thread: it wraps
 * the text in a PopupInfo with a tick counter, queues it under lock(this) and signals an event.
 * One background thread, started in the constructor, waits on that event. Each pass it expires and
 * disposes old boxes, moves at most one queued box into the visible list, and slides every visible
 * box toward its stacked place. Every change to a panel is posted with BeginInvoke so it runs on
 * the panel's own thread.
 */
#define TRACE
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace LORROLIO.Support.PresentationLayer.PI {
  /// <summary>
  /// Summary description for popupMessage.
  /// </summary>
  public class PopupMessageHandler: Component {
    /// <summary>
    /// The thread which adds new infoBoxes and moves the visible ones
    /// </summary>
    private Thread messageThread;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private Container components;

    /// <summary>
    /// Boxes waiting for a free slot; AddMessage enqueues and messageLoop dequeues, both while
    /// holding lock(this).
    /// </summary>
    protected Queue boxes = new Queue();

    /// <summary>
    /// Boxes currently shown, in stacking order from the bottom up; within this class only
    /// messageLoop reads or changes this list.
    /// </summary>
    protected ArrayList activeBoxes = new ArrayList();

    /// <summary>
    /// Class to store infoBox informations
    /// </summary>
    protected class boxContainer {
      /// <summary>
      /// Reference for the PopupInfo Panel
      /// </summary>
      public PopupInfo box;
 
      /// <summary>
      /// Counter for when this box will be deleted
      /// </summary>
      protected int ticksLeft;

      /// <summary>
      /// Is the box allready shown
      /// </summary>
      public bool started;
      
      /// <summary>
      /// Creates a new boxContainer using a certain PopupInfo panel
      /// </summary>
      /// <param name="info">The PopupInfo Panel to add</param>
      /// <param name="ttl">The of time/ticks this box should be displayed</param>
      public boxContainer(PopupInfo info, int ttl) {
        box = info;
        // ticksLeft counts loop passes, not seconds; AddMessage converts seconds into passes
        // before creating the container.
        ticksLeft = ttl;
      }
      
      /// <summary>
      /// Is this box ready for deletion/to be reused
      /// </summary>
      /// <returns>true if the box should be removed</returns>
      public bool Dead() {
        //Check if this panel has been closed by the user
        if (!box.Enabled) {
          // A disabled panel counts as dead at once, whatever ticks it has left.
          return true;
        }

        // Dead is called once per loop pass, so the decrement is its side effect: with ttl 500 it
        // returns false 500 times and true on the 501st call, when the counter reaches -1.
        if ((--ticksLeft) < 0) {
          return true;
        }

        return false;
      }

    }

    /// <summary>
    /// The maximum number of boxes displayed simultaneously
    /// </summary>
    protected int maxboxes = 5;
    /// <summary>
    /// The default time boxes should be visible
    /// </summary>
    protected int defaultDisplayPeriod = 5;
    /// <summary>
    /// The number of pixels/ticks each box should move from the bottom to it's position
    /// </summary>
    protected int dropspeed = 5;
    /// <summary>
    /// Interval for the refresh loop
    /// </summary>
    protected int timerInterval = 10;
    /// <summary>
    /// Number of pixel above the top of other boxes to drop from
    /// </summary>
    protected int initialDrop = 5;
    /// <summary>
    /// Sets and reset according to the message queue activity
    /// </summary>
    private ManualResetEvent hasPopups = new ManualResetEvent(false);

    /// <summary>
    /// Set when the handler is disposed so the message loop ends
    /// </summary>
    private volatile bool stopLoop = false;
    
    /// <summary>
    /// Show the creation time in the title bar
    /// </summary>
    protected bool showTimeInTitle = true;
    
    /// <summary>
    /// Title of the popup window
    /// </summary>
    protected string title = "Info";

    /// <summary>
    /// Get/Set the maximum number of boxes displayed simultaneously
    /// </summary>
    [Description("The maximum number of info boxes to display simultaneously")]
    [Category("Behavior")]
    [DefaultValue(5)]
    public int MaxBoxes {
      get { return maxboxes; }
      // No range check: with 0 no queued box is ever moved into the visible list. The limit is
      // only checked when a box is taken, so lowering it does not remove boxes already shown.
      set {
        maxboxes = value;
      }
    }

    /// <summary>
    /// Get/Set the default time a box should be displayed
    /// </summary>
    [Description("The default period of time in seconds, an info box will be displayed")]
    [Category("Behavior")]
    [DefaultValue(5)]
    public int DefaultDisplayPeriod {
      get { return defaultDisplayPeriod; }
      // Values of zero or less are ignored. The period is turned into ticks once, when AddMessage
      // queues a box, so a change only affects later messages.
      set {
        if (value > 0) {
          defaultDisplayPeriod = value;
        }
      }
    }

    /// <summary>
    /// Get/Set the number of pixels boxes should be dropped per tick
    /// </summary>
    [Description("The number of pixels a box will drop every tick if not directly on top of another")]
    [Category("Behavior")]
    [DefaultValue(5)]
    public int Dropspeed {
      get {
        return dropspeed;
      }
      set {
        // Values of zero or less are ignored; with 0 the step computed in setBoxPosition would be
        // 0 for any gap, and boxes would never move.
        if (value > 0) {
          dropspeed = value;
        }
      }
    }
    
    /// <summary>
    /// Get/Set the time to wait between autodrop calculations
    /// </summary>
    [Description("The period for checking age and position of info boxes in milliseconds")]
    [Category("Behavior")]
    [DefaultValue(10)]
    public int Ticklength {
      get {
        return timerInterval;
      }
      // Values below 10 ms are ignored. The interval is both the sleep between loop passes and the
      // divisor AddMessage uses: ttl 5 with 20 ms gives 5 * 1000 / 20 = 250 ticks.
      set {
        if (value >= 10) {
          timerInterval = value;
        }
      }
    }

    /// <summary>
    /// Get/Set the high to start drop new boxes from
    /// </summary>
    [Description("The number of pixels a box will appear above other boxes")]
    [Category("Behavior")]
    [DefaultValue(5)]
    public int InitialDrop {
      get { return initialDrop; }
      set {
        // Only 0 through 4 are accepted; other values, including the initial 5, are ignored.
        if (value >=0 && value<5) {
          initialDrop = value;
        }
      }
    }


    /// <summary>
    /// Show the message creation time in the title bar
    /// </summary>
    [Description("Show the time in the titlebar if true")]
    [Category("Behavior")]
    [DefaultValue(true)]
    public bool TimeInTitle {
      get { return showTimeInTitle; }
      set { showTimeInTitle = value; }
    }
    /// <summary>
    /// Sets the Title to use for the poped up info panels
    /// </summary>
    [Description("The Title String of the Popup Infos")]
    [Category("Behavior")]
    [DefaultValue("Info")]
    public string WindowTitle {
      get { return title; }
      set { title = value; }
    }
    #region Constructor / Destructor

    /// <summary>
    /// Constructor part of IComponent
    /// </summary>
    /// <param name="container">The Container where this class is added to</param>
    public PopupMessageHandler(IContainer container) : this () {
      // Required for Windows.Forms Class Composition Designer support
      container.Add(this);
    }

    /// <summary>
    /// Creates a new PopupMessageHandler
    /// </summary>
    public PopupMessageHandler() {
      // Required for Windows Form Designer support
      InitializeComponent();
      // The loop thread starts as soon as the handler is constructed and blocks on hasPopups until
      // the first message arrives.
      setup();
    }


    #region Dispose()

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary> 
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if(components != null) {
          components.Dispose();
        }
        lock (this) {
          stopLoop = true;
        }
        hasPopups.Set();
      }
      base.Dispose( disposing );
    }

    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support
    /// </summary>
    private void InitializeComponent() {
    }
#endregion
#endregion

    ////////////////// P R I V A T E   M E M B E R ////////////////////////////
    #region Private functions

    /// <summary>
    /// Creates the Thread which adds new infoBoxes as needed
    /// </summary>
    private void setup() {
      messageThread = new Thread(new ThreadStart(messageLoop));
      messageThread.Name = "popMessageLoop";
      // A background thread does not keep the process alive, so the loop also ends with the
      // application.
      messageThread.IsBackground = true;
      messageThread.Start();
    }

    /// <summary>
    /// Removes expired boxes, shows queued ones and moves all visible boxes
    /// </summary>
    private void messageLoop() {
      // The loop ends when the handler is disposed; each pass of this loop is one tick.
      while (true) {
        // wait until there is something to show
        hasPopups.WaitOne();
        if (stopLoop) {
          break;
        }

        // collect the boxes that are expired or closed by the user
        ArrayList deadBoxes = new ArrayList();
        // Dead boxes are gathered first and removed afterwards, because removing from activeBoxes
        // while this foreach enumerates it would throw.
        foreach (boxContainer bc in activeBoxes) {
          if (bc.Dead()) {
            if (bc.box.Created && !bc.box.Disposing) {
              // The panel belongs to the UI thread, so disposal is posted there; a panel not yet
              // created or already disposing is only dropped from the list.
              bc.box.BeginInvoke(new CallMethod0(bc.box.DisposeHandler));
            }
            deadBoxes.Add(bc);
          }
        }
        foreach (boxContainer bc in deadBoxes) {
          activeBoxes.Remove(bc);
        }

        // take the next queued box if there is room for it
        if (activeBoxes.Count < maxboxes && boxes.Count > 0) {
          boxContainer nextBox;
          // The queue is shared with AddMessage callers on other threads, so the dequeue holds the
          // same lock they use. Only one box is taken per pass, so a burst of messages appears one
          // tick apart.
          lock (this) {
            nextBox = (boxContainer)boxes.Dequeue();
          }
          activeBoxes.Add(nextBox);
        }

        // stack the boxes from the bottom of the desktop upwards
        int top = Screen.PrimaryScreen.WorkingArea.Bottom;
        // Each call returns the top edge the next box should rest on, so boxes stack bottom-up in
        // list order, starting from the working area bottom.
        foreach (boxContainer bc in activeBoxes) {
          top = setBoxPosition(bc, top);
        }
        Thread.Sleep(timerInterval);

        // With nothing visible or queued the event is reset, so the next pass blocks in WaitOne instead of
        // spinning; the next AddMessage sets it again.
        if (activeBoxes.Count == 0) {
          lock (this) {
            if (boxes.Count == 0 && !stopLoop) {
              hasPopups.Reset();
            }
          }
        }
      }
      hasPopups.Close();
    }

    #endregion

    ///////////// P U B L I C A P I s  F O R  R E C E I V E R S /////////////
    #region Public Receiver interface
    
    /// <summary>
    /// Add a new message to show in the Info Panel
    /// <param name="text">Text to show in the info panel</param>
    /// <param name="receiver">receiving form of the infobox</param> 
    /// <param name="pd">PIDelegate method to execute after popup is closed</param>
    /// <param name="arg">Argument for PIDelegate method</param>
    /// </summary> 
    public  void AddMessage(string text, Control receiver, PIDelegate pd, object arg) {
      // Uses the current DefaultDisplayPeriod, in seconds.
      AddMessage(text, receiver, pd, arg, DefaultDisplayPeriod);
  }

    /// <summary>
    /// Add a new message to show in the info panel
    /// </summary>
    /// <param name="text">The text to show in the info Panel</param>
    public  void AddMessage(string text) {
      AddMessage(text, null, null, null, DefaultDisplayPeriod);
  }
    
    /// <summary>
    /// Add a new message to show in the info Panel
    /// </summary>
    /// <param name="text">The text to show in the info panel</param>
    /// <param name="ttl">The timespan to show the message (in seconds)</param>
    public  void AddMessage(string text, int ttl) {
      AddMessage(text, null, null, null, ttl);
    }

    /// <summary>
    /// Add a new message to show in the info Panel
    /// </summary>
    /// <param name="text">The text to show in the info panel</param>
    /// <param name="receiver">The control to GET the Invoke on its thread</param>
    /// <param name="pd">PIDelegate method to execute after popup is closed</param>
    /// <param name="arg">Argument for PIDelegate method</param>
    /// <param name="ttl">The timespan to show the message (in seconds)</param>
    public  void AddMessage(string text, Control receiver, PIDelegate pd, object arg, int ttl) {
      PopupInfo newPopup = new PopupInfo(text, pd, receiver, arg);

      if(showTimeInTitle) {
          newPopup.Text = title + " " + DateTime.Now.ToLongTimeString();
        } else {
          newPopup.Text = title;
        }
    
      // Determine how long to show the info box
      int periods = ttl * 1000 / timerInterval;
      //Create the PopupInfoContainer to be displayed
      boxContainer newBox = new boxContainer(newPopup, periods);
      
        // periods turns seconds into loop ticks: ttl 5 with the default 10 ms interval gives 5 *
        // 1000 / 10 = 500 ticks, about five seconds plus the work time of each pass. The lock is
        // needed because callers and the loop thread use the queue concurrently.
        lock (this) {
          boxes.Enqueue(newBox);
        }
    
      //release the message loop
      hasPopups.Set();
  }

    #endregion
    #region Position calculation

    /// <summary>
    /// Determine the position for a given box and update the position property value
    /// </summary>
    /// <param name="bc">The box container for this info</param>
    /// <param name="top">The top coordinate where this box might be dropped from</param>
    protected int setBoxPosition(boxContainer bc, int top) {
      // Called from the loop thread for each visible box in stacking order; top is the upper edge
      // of the box below, or the working area bottom for the first box.
      PopupInfo newBox = bc.box;

      int newTop;
      
      // if this is our first run set the position to the bottom of the visible desktop and return
      if (!bc.started) {
        // A new box starts just above the stack: with top 1040, height 100 and initialDrop 5 it is
        // placed at 935 against the right edge, and 935 is returned for the next box.
        newTop = top - newBox.Height - initialDrop;
        newBox.Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - newBox.Width, newTop);
        bc.started = true;
        return newTop;
      }
      
      //Calculate the distance to the top of this box
      int distance = 0;
      int boxBottom = newBox.DesktopBounds.Bottom;

      // The step is capped at dropspeed: with top 1040, box bottom 1020 and dropspeed 5, the gap
      // is 20, so the box moves 5 down; with a gap of 3 it moves exactly 3 and lands flush on the
      // box below.
      distance = Math.Abs((top - boxBottom)) > dropspeed ? Math.Sign(top - boxBottom) * dropspeed : (top - boxBottom);

      //Get this boxes current position, calculate the new position, set the location and return
      Point newPosition = new Point(newBox.Location.X, newBox.Location.Y + distance);
      
      if (newBox.Created && !newBox.Disposing) {
        newBox.BeginInvoke(new CallMethod1(bc.box.SetLocationHandler),new Object[] {newPosition});
        // Returns the top as read now so the next box stacks above this one; the posted move may
        // not have run yet.
        return newBox.DesktopBounds.Top;
      }
      // A box not yet created or being disposed takes no space, so the next box keeps the same
      // top.
      return top;
    }

    #endregion
  }
}
