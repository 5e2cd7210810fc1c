using System;
using System.Drawing;
using ZedGraph;

namespace MELDEVO
{
    /// <summary>
    /// Draws the data stream as one line in the recorder window's graph pane: while streaming the
    /// x axis shows the last FrameWidth seconds; a loaded file is shown with its own range.
    /// NewData runs on the queue's thread: it collects the new points and builds a new point list
    /// only when the graph is to be redrawn, so a paint never sees a list that is being changed;
    /// the window scales the axes on its own thread when it redraws.
    /// </summary>
    public class LineRecorderGraph
    {
        private const int _minFrameWidth = 1;
        private const int _maxFrameWidth = 300;

        private GraphPane _pane;
        private LineItem _curve;
        private PointPairList _newPoints = new PointPairList();
        private int _frameWidth = 10;
        private int _refreshInterval = 50;
        private DateTime _nextRefresh;
        private double _startX;

        public LineRecorderGraph(GraphPane p_pane)
        {
            _pane = p_pane;
            _pane.Legend.IsVisible = false;
            // Scales the y axis to the points inside the visible x range only.
            _pane.IsBoundedRanges = true;
            _curve = _pane.AddCurve("", new PointPairList(), Color.Blue, SymbolType.None);
            Empty();
        }

        /// <summary>
        /// Width of the visible time range in seconds, kept within 1..300.
        /// </summary>
        public int FrameWidth
        {
            get { return _frameWidth; }
            set { _frameWidth = Math.Max(_minFrameWidth, Math.Min(_maxFrameWidth, value)); }
        }

        public void Empty()
        {
            _newPoints.Clear();
            _curve.Points = new PointPairList();
            _startX = Double.NaN;
            _pane.XAxis.Scale.Min = 0;
            _pane.XAxis.Scale.Max = _frameWidth;
            _pane.YAxis.Scale.MinAuto = true;
            _pane.YAxis.Scale.MaxAuto = true;
            _pane.AxisChange();
        }

        public void SetDescription(string p_title, string p_xTitle, string p_yTitle)
        {
            _pane.Title.Text = p_title;
            _pane.XAxis.Title.Text = p_xTitle;
            _pane.YAxis.Title.Text = p_yTitle;
        }

        /// <summary>
        /// Starts an empty line; the graph asks for a redraw at most every p_refreshInterval ms.
        /// </summary>
        public void Start(int p_refreshInterval)
        {
            _refreshInterval = p_refreshInterval;
            Empty();
            _nextRefresh = DateTime.Now;
        }

        public void LoadFile(PointPairList p_points, string p_title, string p_xTitle, string p_yTitle, double p_minX, double p_maxX, double p_minY, double p_maxY)
        {
            SetDescription(p_title, p_xTitle, p_yTitle);
            _curve.Points = p_points;
            _pane.XAxis.Scale.Min = p_minX;
            _pane.XAxis.Scale.Max = p_maxX;
            _pane.YAxis.Scale.Min = p_minY;
            _pane.YAxis.Scale.Max = p_maxY;
            _pane.AxisChange();
        }

        /// <summary>
        /// Adds the packet's measurements. Returns true when the graph was updated and is to be
        /// redrawn: not while more packets wait in the queue, and not before the refresh interval
        /// has passed.
        /// </summary>
        public bool NewData(PacketData p_packetData, int p_countInQueue)
        {
            foreach (Measurement measurement in p_packetData._ListOfMeasurements)
            {
                _newPoints.Add(measurement.TimeInSeconds, measurement.Charge);
            }
            if (_newPoints.Count == 0 || p_countInQueue > 1 || DateTime.Now < _nextRefresh) return false;
            _nextRefresh = DateTime.Now.AddMilliseconds(_refreshInterval);

            if (Double.IsNaN(_startX)) _startX = _newPoints[0].X;
            double maxX = _newPoints[_newPoints.Count - 1].X;
            double minX = Math.Max(_startX, maxX - _frameWidth);

            PointPairList points = new PointPairList();
            foreach (PointPair point in (PointPairList)_curve.Points)
            {
                if (point.X >= minX) points.Add(point);
            }
            foreach (PointPair point in _newPoints)
            {
                if (point.X >= minX) points.Add(point);
            }
            _newPoints.Clear();
            _curve.Points = points;
            _pane.XAxis.Scale.Min = minX;
            _pane.XAxis.Scale.Max = minX + _frameWidth;
            return true;
        }
    }
}
