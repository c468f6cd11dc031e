/*
 * Polls the player's playback statistics on a WinForms timer and plots them live on three ZedGraph
 * charts: jitter values, buffer lengths, and per-tick event counts. The constructor builds each
 * chart once and binds every curve to its own PointPairList, so later code only appends points to
 * those lists and redraws. On each tick the newest statistics entry is added at x = TimerCounter.
 * Event curves plot the difference between the current entry and a deep-cloned copy kept from the
 * previous tick. The X window scrolls to follow the counter, and the Update XY button can set
 * fixed axis ranges.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

using ZedGraph;

using VoiceConf;


namespace MyVoiceConfTest
{
    public partial class GraphForm : Form
    {
        /// <summary>
        /// Width of the visible X window, in ticks, used by SetAutoScaleInterval; the auto-scroll
        /// text box overwrites it on every edit.
        /// </summary>
        public double GraphsAutoScaleInterval = 60;
        /// <summary>
        /// Read only in the constructor, so changing it later does not change the timer's period.
        /// </summary>
        public int GraphUpdateIntervalMs = 1000;
        /// <summary>
        /// Read only while the events chart is built, so changing it later does not resize existing
        /// symbols.
        /// </summary>
        public float EventsGraphSymbolSize = 20;
        public float AllGraphsLabelFontSize = 20;
        /// <summary>
        /// This one FontSpec instance is assigned to every curve label on all three charts, so a
        /// change to it appears on all of them at once.
        /// </summary>
        public FontSpec AllGraphsFontSpec = new FontSpec();
        VoiceConferenceForm mainForm;
        VoiceManager vm;
        ConfigManager CM;
        /// <summary>
        /// A System.Windows.Forms timer, so Tick runs on the UI thread and the handler can touch
        /// the charts and lists directly.
        /// </summary>
        Timer UpdateGraphTimer = new Timer();
        /// <summary>
        /// Scratch reference reassigned by each CreateGraph_* method; after construction it points
        /// at the events chart's pane.
        /// </summary>
        private GraphPane myPane;
        private LineItem newJitterCurve;
        private LineItem jitterCurve;
        private LineItem lastJitterCurve;
        private LineItem maxJitterLastIntCurve;
        private LineItem maxJbLenLastIntCurve;
        private LineItem minJbLenLastIntCurve;
        private LineItem avgJbLenCurve;
        private LineItem prefetchSizeCurve;
        private LineItem lastCalcPrefetchCurve;
        private LineItem prefetchStartedCurve;
        private LineItem shrinkJbStartedCurve;
        private LineItem shrinkFrameDeletedCurve;
        private LineItem packetLossCurve;
        private LineItem skippedPackageCurve;
        private LineItem packageRepeatedCurve;
        private LineItem overrunsCurve;
        private LineItem underrunsCurve;
        private LineItem replayFrameCurve;
        private LineItem silenceFrameCurve;
        private PointPairList newJitterList = new PointPairList();
        private PointPairList jitterList = new PointPairList();
        private PointPairList lastJitterList = new PointPairList();
        private PointPairList maxJitterLastIntList = new PointPairList();
        private PointPairList maxJbLenLastIntList = new PointPairList();
        private PointPairList minJbLenLastIntList = new PointPairList();
        private PointPairList avgJbLenList = new PointPairList();
        private PointPairList prefetchSizeList = new PointPairList();
        private PointPairList lastCalcPrefetchList = new PointPairList();
        private PointPairList prefetchStartedList = new PointPairList();
        private PointPairList shrinkJbStartedList = new PointPairList();
        private PointPairList shrinkFrameDeletedList = new PointPairList();
        private PointPairList packetLossList = new PointPairList();
        private PointPairList skippedPackageList = new PointPairList();
        private PointPairList packageRepeatedList = new PointPairList();
        private PointPairList overrunsList = new PointPairList();
        private PointPairList underrunsList = new PointPairList();
        private PointPairList replayFrameList = new PointPairList();
        private PointPairList silenceFrameList = new PointPairList();
        /// <summary>
        /// X value of the next plotted point, counted in ticks rather than measured time; with the
        /// 1000 ms interval one tick is about one second.
        /// </summary>
        private int TimerCounter;
        /// <summary>
        /// Deep copy of the statistics list from the previous successful tick, used as the baseline
        /// for the event deltas; null until the first non-empty tick.
        /// </summary>
        private List<PlayStatisticsInfo> prevPlayStatList;

        public GraphForm(VoiceConferenceForm form)
        {
            mainForm = form;
            InitializeComponent();

            CM = ConfigManager.sGet();
            // Statistics are read from this manager's player on every tick, so the main form must
            // already have it set when this form is created.
            vm = form.vM;

            // Setup the graph
            CreateGraph_Jitter(zedGraphCtrlJitter);
            // Each CreateGraph_* call reassigns myPane, so their order changes only which pane
            // myPane is left holding.
            CreateGraph_Buffer(zedGraphCtrlBuffer);
            CreateGraph_Events(zedGraphCtrlEvents);
            
            // The timer is enabled before the interval and handler are set, but Tick can only run
            // once the constructor returns and messages are pumped.
            UpdateGraphTimer.Enabled = true;
            UpdateGraphTimer.Interval = GraphUpdateIntervalMs;
            UpdateGraphTimer.Tick += new EventHandler(UpdateTimer1_Tick);

            // The curves already hold this FontSpec by reference, so setting its size and border
            // here still affects every label created above.
            AllGraphsFontSpec.Size = AllGraphsLabelFontSize;
            AllGraphsFontSpec.Border.IsVisible = false;

            // Setting Text fires the TextChanged handler, which parses the value straight back
            // into GraphsAutoScaleInterval.
            txtValueGraphsAutoScrollInt.Text = GraphsAutoScaleInterval.ToString();
        }

        public void UpdateData(float jitter, float avgJitter)
        {

        }

        #region JITTER GRAPH
        /// <summary>
        /// Sets up the jitter chart with four line curves (no symbols), one per jitter field of the
        /// statistics.
        /// </summary>
        private void CreateGraph_Jitter(ZedGraphControl graphControl)
        {
            // get a reference to the GraphPane
            myPane = graphControl.GraphPane;
            // Set the Titles
            myPane.Title.Text = "VCA RX jitter";
            myPane.XAxis.Title.Text = "seconds";
            myPane.YAxis.Title.Text = "ms";
            // A major step of 5 is also the margin SetAutoScaleInterval keeps ahead of the newest
            // point.
            myPane.XAxis.Scale.MajorStep = 5;

            newJitterCurve = myPane.AddCurve("newJitter (INSTANT)",
               newJitterList, Color.Blue, SymbolType.None);

            // The factor is concatenated once, when the chart is built; later changes to
            // ConfigManager.calcJitterFactor do not update the legend.
            jitterCurve = myPane.AddCurve("jitter (f:" + ConfigManager.calcJitterFactor + ")",
               jitterList, Color.Red, SymbolType.None);

            lastJitterCurve = myPane.AddCurve("lastJitter",
               lastJitterList, Color.Gray, SymbolType.None);

            maxJitterLastIntCurve = myPane.AddCurve("maxJitterLastInt",
                maxJitterLastIntList, Color.Black, SymbolType.None);

            newJitterCurve.Label.FontSpec = AllGraphsFontSpec;
            jitterCurve.Label.FontSpec = AllGraphsFontSpec;
            lastJitterCurve.Label.FontSpec = AllGraphsFontSpec;
            maxJitterLastIntCurve.Label.FontSpec = AllGraphsFontSpec;
        }
        #endregion

        #region BUFFER GRAPH
        /// <summary>
        /// Sets up the buffer chart with five line curves, in frames, for the prefetch and
        /// jitter-buffer length fields.
        /// </summary>
        private void CreateGraph_Buffer(ZedGraphControl graphControl)
        {
            myPane = graphControl.GraphPane;
            myPane.Title.Text = "VCA RX Buffers";
            myPane.XAxis.Title.Text = "seconds";
            myPane.YAxis.Title.Text = "frames";
            myPane.XAxis.Scale.MajorStep = 5;

            prefetchSizeCurve = myPane.AddCurve("prefetchSize",
               prefetchSizeList, Color.Green, SymbolType.None);

            lastCalcPrefetchCurve = myPane.AddCurve("lastCalcPrefetch",
                lastCalcPrefetchList, Color.Gray, SymbolType.None);

            minJbLenLastIntCurve = myPane.AddCurve("minJbLenLastInt",
                minJbLenLastIntList, Color.LightBlue, SymbolType.None);

            maxJbLenLastIntCurve = myPane.AddCurve("maxJbLenLastInt",
                maxJbLenLastIntList, Color.DarkBlue, SymbolType.None);

            // As with the jitter chart, the factor in this legend label is captured only at
            // construction.
            avgJbLenCurve = myPane.AddCurve("avgJbLen (f:" + ConfigManager.avgJbLenFactor + ")",
                avgJbLenList, Color.Red, SymbolType.None);

            prefetchSizeCurve.Label.FontSpec = AllGraphsFontSpec;
            lastCalcPrefetchCurve.Label.FontSpec = AllGraphsFontSpec;
            minJbLenLastIntCurve.Label.FontSpec = AllGraphsFontSpec;
            maxJbLenLastIntCurve.Label.FontSpec = AllGraphsFontSpec;
            avgJbLenCurve.Label.FontSpec = AllGraphsFontSpec;
        }
        #endregion

        #region EVENTS GRAPH
        /// <summary>
        /// Sets up the events chart, where each curve shows only symbols: a point appears just on
        /// ticks where that counter went up.
        /// </summary>
        private void CreateGraph_Events(ZedGraphControl graphControl)
        {
            // set graph title
            myPane = graphControl.GraphPane;
            myPane.Title.Text = "VCA RX Events";
            myPane.XAxis.Title.Text = "seconds";
            myPane.YAxis.Title.Text = "event";
            myPane.XAxis.Scale.MajorStep = 5;


            prefetchStartedCurve = myPane.AddCurve("prefetchStarted",
                prefetchStartedList, Color.Red, SymbolType.Circle);

            packetLossCurve = myPane.AddCurve("packetLoss",
                packetLossList, Color.Black, SymbolType.Star);

            skippedPackageCurve = myPane.AddCurve("skippedPackage",
                skippedPackageList, Color.Orange, SymbolType.XCross);

            packageRepeatedCurve = myPane.AddCurve("packageRepeated",
                packageRepeatedList, Color.Purple, SymbolType.Square);

            shrinkJbStartedCurve = myPane.AddCurve("shrinkJbStarted",
                shrinkJbStartedList, Color.Green, SymbolType.Diamond);

            shrinkFrameDeletedCurve = myPane.AddCurve("shrinkFrameDeleted",
                shrinkFrameDeletedList, Color.Blue, SymbolType.HDash);

            overrunsCurve = myPane.AddCurve("overruns",
                overrunsList, Color.HotPink, SymbolType.Triangle);

            underrunsCurve = myPane.AddCurve("underruns",
                underrunsList, Color.Cyan, SymbolType.TriangleDown);

            replayFrameCurve = myPane.AddCurve("replayFrame",
                replayFrameList, Color.Red, SymbolType.Circle);

            silenceFrameCurve = myPane.AddCurve("silenceFrame",
                silenceFrameList, Color.Red, SymbolType.Square);


            // Remove the lines
            prefetchStartedCurve.Line.IsVisible = false;
            shrinkJbStartedCurve.Line.IsVisible = false;
            shrinkFrameDeletedCurve.Line.IsVisible = false;
            packetLossCurve.Line.IsVisible = false;
            skippedPackageCurve.Line.IsVisible = false;
            packageRepeatedCurve.Line.IsVisible = false;
            overrunsCurve.Line.IsVisible = false;
            underrunsCurve.Line.IsVisible = false;
            replayFrameCurve.Line.IsVisible = false;
            silenceFrameCurve.Line.IsVisible = false;

            prefetchStartedCurve.Symbol.Size = EventsGraphSymbolSize;
            shrinkJbStartedCurve.Symbol.Size = EventsGraphSymbolSize;
            shrinkFrameDeletedCurve.Symbol.Size = EventsGraphSymbolSize;
            packetLossCurve.Symbol.Size = EventsGraphSymbolSize;
            skippedPackageCurve.Symbol.Size = EventsGraphSymbolSize;
            packageRepeatedCurve.Symbol.Size = EventsGraphSymbolSize;
            overrunsCurve.Symbol.Size = EventsGraphSymbolSize;
            underrunsCurve.Symbol.Size = EventsGraphSymbolSize;

            prefetchStartedCurve.Label.FontSpec = AllGraphsFontSpec;
            shrinkJbStartedCurve.Label.FontSpec = AllGraphsFontSpec;
            shrinkFrameDeletedCurve.Label.FontSpec = AllGraphsFontSpec;
            packetLossCurve.Label.FontSpec = AllGraphsFontSpec;
            skippedPackageCurve.Label.FontSpec = AllGraphsFontSpec;
            packageRepeatedCurve.Label.FontSpec = AllGraphsFontSpec;
            overrunsCurve.Label.FontSpec = AllGraphsFontSpec;
            underrunsCurve.Label.FontSpec = AllGraphsFontSpec;
            replayFrameCurve.Label.FontSpec = AllGraphsFontSpec;
            silenceFrameCurve.Label.FontSpec = AllGraphsFontSpec;
        }
        #endregion

        /// <summary>
        /// Appends one sample per tick from the last entry of the player's statistics list; if the
        /// list is empty, nothing is added and TimerCounter does not advance.
        /// </summary>
        void UpdateTimer1_Tick(object sender, EventArgs e)
        {
            List<PlayStatisticsInfo> currPlayStatList = vm.player.getPlayStatList();
            PlayStatisticsInfo currPlayStat;
            PlayStatisticsInfo prevPlayStat = null;

            try 
            {
                // An empty list skips the whole tick, including the snapshot, so prevPlayStatList
                // keeps the last non-empty list.
                if (currPlayStatList.Count > 0)
                {
                    currPlayStat = currPlayStatList[currPlayStatList.Count - 1];

                    if (prevPlayStatList != null)
                    {
                        // Picks the baseline at the same index as the current entry, so both
                        // values come from the same position in the list.
                        prevPlayStat = prevPlayStatList[currPlayStatList.Count - 1];
                    }

                    // Jitter Graph
                    newJitterList.Add(TimerCounter, currPlayStat.newJitter);
                    jitterList.Add(TimerCounter, currPlayStat.jitter);
                    lastJitterList.Add(TimerCounter, currPlayStat.lastJitter);
                    maxJitterLastIntList.Add(TimerCounter, currPlayStat.maxJitterLastInt);

                    // Runs before TimerCounter++, so the window is tested against the x value just
                    // added.
                    SetAutoScaleInterval(zedGraphCtrlJitter, GraphsAutoScaleInterval);


                    // Dynamic Buffer Graph
                    minJbLenLastIntList.Add(TimerCounter, currPlayStat.minJbLenLastInt);
                    maxJbLenLastIntList.Add(TimerCounter, currPlayStat.maxJbLenLastInt);
                    avgJbLenList.Add(TimerCounter, currPlayStat.avgJbLen);
                    prefetchSizeList.Add(TimerCounter, currPlayStat.prefetchSize);
                    lastCalcPrefetchList.Add(TimerCounter, currPlayStat.lastCalcPrefetch);

                    SetAutoScaleInterval(zedGraphCtrlBuffer, GraphsAutoScaleInterval);


                    // Events Graph
                    if (prevPlayStat != null)
                    {
                        // Each counter is treated as cumulative: the plotted y is how much it rose
                        // since the last tick. For example, prefetchStarted going from 7 to 9 adds
                        // the point (TimerCounter, 2). A zero or negative difference adds nothing.
                        if (currPlayStat.prefetchStarted - prevPlayStat.prefetchStarted > 0) { prefetchStartedList.Add(TimerCounter, currPlayStat.prefetchStarted - prevPlayStat.prefetchStarted); }
                        if (currPlayStat.shrinkJbStarted - prevPlayStat.shrinkJbStarted > 0) { shrinkJbStartedList.Add(TimerCounter, currPlayStat.shrinkJbStarted - prevPlayStat.shrinkJbStarted); }
                        if (currPlayStat.shrinkFrameDeleted - prevPlayStat.shrinkFrameDeleted > 0) { shrinkFrameDeletedList.Add(TimerCounter, currPlayStat.shrinkFrameDeleted - prevPlayStat.shrinkFrameDeleted); }
                        if (currPlayStat.packetLoss - prevPlayStat.packetLoss > 0) { packetLossList.Add(TimerCounter, currPlayStat.packetLoss - prevPlayStat.packetLoss); }
                        if (currPlayStat.packageRepeated - prevPlayStat.packageRepeated > 0) { packageRepeatedList.Add(TimerCounter, currPlayStat.packageRepeated - prevPlayStat.packageRepeated); }
                        if (currPlayStat.skippedPackage - prevPlayStat.skippedPackage > 0) { skippedPackageList.Add(TimerCounter, currPlayStat.skippedPackage - prevPlayStat.skippedPackage); }
                        if (currPlayStat.overruns - prevPlayStat.overruns > 0) { overrunsList.Add(TimerCounter, currPlayStat.overruns - prevPlayStat.overruns); }
                        if (currPlayStat.underruns - prevPlayStat.underruns > 0) { underrunsList.Add(TimerCounter, currPlayStat.underruns - prevPlayStat.underruns); }
                        if (currPlayStat.playLastFrameAgain - prevPlayStat.playLastFrameAgain > 0) { replayFrameList.Add(TimerCounter, currPlayStat.playLastFrameAgain - prevPlayStat.playLastFrameAgain); }
                        if (currPlayStat.silenceFrames - prevPlayStat.silenceFrames > 0) { silenceFrameList.Add(TimerCounter, currPlayStat.silenceFrames - prevPlayStat.silenceFrames); }
                    }
                    
                    SetAutoScaleInterval(zedGraphCtrlEvents, GraphsAutoScaleInterval);

                    TimerCounter++;

                    // Pausing stops only the redraw; points are still collected and the X window
                    // still scrolls, so unpausing shows everything gathered meanwhile.
                    if (checkBoxPauseGraph.Checked == false)
                    {
                        UpdateAllGraphs();
                    }

                    // Cloning keeps the stored baseline from sharing objects with the list the
                    // player returns, so later changes to those objects cannot alter the next
                    // tick's differences.
                    prevPlayStatList = (List<PlayStatisticsInfo>)DeepClone(currPlayStatList);
                }
            } 
            catch (Exception) 
            {
                // Any exception in the tick, for example an out-of-range index into
                // prevPlayStatList, disables the timer; nothing in this class enables it again, so
                // the graphs stop updating.
                UpdateGraphTimer.Enabled = false;
            }
        }

        
        /// <summary>
        /// AxisChange recalculates each pane's axes from the current data before Refresh repaints
        /// the control; both calls are needed for new points and scale changes to appear.
        /// </summary>
        private void UpdateAllGraphs()
        {
            zedGraphCtrlJitter.AxisChange();
            zedGraphCtrlJitter.Refresh();

            zedGraphCtrlBuffer.AxisChange();
            zedGraphCtrlBuffer.Refresh();

            zedGraphCtrlEvents.AxisChange();
            zedGraphCtrlEvents.Refresh();
        }

        /// <summary>
        /// Scrolls the X axis once the newest point comes within one major step of the right edge.
        /// For example, with Max 60, MajorStep 5 and interval 60, counter 56 exceeds 55, giving Max
        /// 61 and Min 1.
        /// </summary>
        private void SetAutoScaleInterval(ZedGraphControl graphControl, double interval)
        {
            Scale xScale = graphControl.GraphPane.XAxis.Scale;
            if (TimerCounter > xScale.Max - xScale.MajorStep)
            {
                xScale.Max = TimerCounter + xScale.MajorStep;
                // The window width is always the interval, whatever range the user set earlier; an
                // interval of 0 makes Min equal Max.
                xScale.Min = xScale.Max - interval;
            }
        }

        /// <summary>
        /// Copies any object graph that DataContractSerializer can handle by writing it to a memory
        /// stream and reading it back; null input returns null, and the caller casts the result to
        /// the expected type.
        /// </summary>
        public static object DeepClone(object obj)
        {
            object retval;
            if (obj == null) { return null; }
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.DataContractSerializer serializer = new System.Runtime.Serialization.DataContractSerializer(obj.GetType());
                serializer.WriteObject(ms, obj);
                // The stream must be rewound after writing, or ReadObject would start at the end
                // and find no data.
                ms.Position = 0;
                retval = serializer.ReadObject(ms);
            }
            return retval;
        }

        private void txtValueGraphsAutoScrollInt_TextChanged(object sender, EventArgs e)
        {
            // When parsing fails, TryParse still writes 0 to the field, so text that is not a
            // number sets the scroll window width to 0.
            double.TryParse(txtValueGraphsAutoScrollInt.Text, out GraphsAutoScaleInterval);
        }

        private void checkBoxPauseGraph_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Applies typed axis ranges to all three charts: one X range shared by all of them and a
        /// separate Y range for each chart.
        /// </summary>
        private void btnUpdateXY_Click(object sender, EventArgs e)
        {
            double MaxX_All = 0;
            double MinX_All = 0;
            double MaxY_Jitter = 0;
            double MinY_Jitter = 0;
            double MaxY_Buffer = 0;
            double MinY_Buffer = 0;
            double MaxY_Events = 0;
            double MinY_Events = 0;

            try
            {
                MaxX_All = double.Parse(txtValMaxX_All.Text);
                MinX_All = double.Parse(txtValMinX_All.Text);

                // An empty or reversed X range leaves every axis unchanged, including the Y
                // ranges.
                if (MinX_All >= MaxX_All) { return; }

                MaxY_Jitter = double.Parse(txtValMaxY_Jitter.Text);
                MinY_Jitter = double.Parse(txtValMinY_Jitter.Text);
                MaxY_Buffer = double.Parse(txtValMaxY_Buffer.Text);
                MinY_Buffer = double.Parse(txtValMinY_Buffer.Text);
                MaxY_Events = double.Parse(txtValMaxY_Events.Text);
                MinY_Events = double.Parse(txtValMinY_Events.Text);
            }
            catch { return; }

            // X
            zedGraphCtrlBuffer.GraphPane.XAxis.Scale.Max = MaxX_All;
            zedGraphCtrlBuffer.GraphPane.XAxis.Scale.Min = MinX_All;
            zedGraphCtrlJitter.GraphPane.XAxis.Scale.Max = MaxX_All;
            zedGraphCtrlJitter.GraphPane.XAxis.Scale.Min = MinX_All;
            zedGraphCtrlEvents.GraphPane.XAxis.Scale.Max = MaxX_All;
            zedGraphCtrlEvents.GraphPane.XAxis.Scale.Min = MinX_All;

            // Jitter Y
            if (MaxY_Jitter > MinY_Jitter)
            {
                zedGraphCtrlJitter.GraphPane.YAxis.Scale.Max = MaxY_Jitter;
                zedGraphCtrlJitter.GraphPane.YAxis.Scale.Min = MinY_Jitter;
            }

            // Buffer Y
            if (MaxY_Buffer > MinY_Buffer)
            {
                zedGraphCtrlBuffer.GraphPane.YAxis.Scale.Max = MaxY_Buffer;
                zedGraphCtrlBuffer.GraphPane.YAxis.Scale.Min = MinY_Buffer;
            }

            // Events Y
            if (MaxY_Events > MinY_Events)
            {
                zedGraphCtrlEvents.GraphPane.YAxis.Scale.Max = MaxY_Events;
                zedGraphCtrlEvents.GraphPane.YAxis.Scale.Min = MinY_Events;
            }

            // Redraws at once, even when graphs are paused, so the new ranges show without waiting
            // for a tick.
            UpdateAllGraphs();
        }


    }
}
