/*
 * Coordinates the line recorder window: it wires form events, a background message queue, a file
 * writer, a file reader and a graph, and tracks a RecorderState using Disconnected, Ready and
 * Streaming. SetConnected moves Disconnected to Ready, the start button moves Ready to Streaming
 * through the PrepareStreaming and SetStreaming events the host subscribes, and stop, window close
 * or SetDisconnected leave Streaming. Each packet from the queue goes to the file writer, which
 * keeps it only while recording, and to the graph, which decides when the form repaints. Loading a
 * saved file into the graph is allowed only outside streaming.
 */
using System;
using System.Collections.Generic;
using ZedGraph;
using MELDEVO.Dialogs;
using MELDEVO.ThreadedQueue;

namespace MELDEVO
{
    public class LineRecorder
    {
        public delegate bool EventHandlerPrepareStreaming(ref string moduleName, ref int ownport, ref byte[] ownIPAddress, ref string engineeringUnit, ref float streamingRate);
        public delegate void EventHandlerSetStreaming(bool on);
        public delegate void EventHandlerToggleResetOperate();
        public event EventHandlerPrepareStreaming PrepareStreaming;
        public event EventHandlerSetStreaming SetStreaming;
        public event EventHandlerToggleResetOperate ToggleResetOperate;

        /// <summary>
        /// Time-axis unit label, given both to the graph and to recorded file headers.
        /// </summary>
        private const string _xUnit = "[s]";

        private RecorderState _recorderState;
        private string _moduleNameConnected;
        private string _engineeringUnitConnected;
        private byte[] _ipAddressConnected = new byte[4];

        private MELDEVO.ThreadedQueue.MessageQueue _queue;
        private FileOpenLineRecorder _fileOpenRecorder;
        private FileWriteLineRecorder _fileWriteRecorder;
        private FormLineRecorder _form;
        private LineRecorderGraph _graph;
        
        public LineRecorder()
        {
            _moduleNameConnected = "Not Connected";
            _engineeringUnitConnected = "";

            // Queue to retrieve date in background
            _queue = new MELDEVO.ThreadedQueue.MessageQueue();
            _queue.MessageReceived += new ThreadedQueue.MessageQueue.MessageReceivedEventHandler(_queue_MessageReceived);

            // Files
            _fileOpenRecorder = new FileOpenLineRecorder();
            _fileWriteRecorder = new FileWriteLineRecorder();

            // Form and graph
            _form = new FormLineRecorder();
            _form.WindowClosed += new FormLineRecorder.WindowClosedEventHandler(_form_WindowClosed);
            _form.StartPressed += new FormLineRecorder.ButtonPressedEventHandler(_form_StartPressed);
            _form.StopPressed += new FormLineRecorder.ButtonPressedEventHandler(_form_StopPressed);
            _form.ChooseDirectory += new FormLineRecorder.ButtonPressedEventHandler(_form_ChooseDirectory);
            _form.CheckedRecord += new MELDEVO.Dialogs.FormLineRecorder.ButtonRecordChecked(_form_RecordChecked);
            _form.FileOpen += new MELDEVO.Dialogs.FormLineRecorder.ButtonPressedEventHandler(_form_FileOpen);
            _form.TimeFrameChanged += new FormLineRecorder.NewTimeFrame(_form_TimeFrameChanged);
            _form.ToggleResetOperate += new MELDEVO.Dialogs.FormLineRecorder.SpacePressed(_form_ToggleResetOperate);

            // The graph is built on what the form's Initialize returns, and the form's time window
            // is set to the graph's frame width.
            _graph = new LineRecorderGraph(_form.Initialize());
            _form.SetTimeWindow(_graph.FrameWidth);

            // _form.Clear() didnt call event WhenVisibleChanged, so we call show and hide once. 
            // Event is important to guarantee centering on parent
            _form.Show();
            _form.Hide();

            // Starts Disconnected; SetConnected must come before streaming can start.
            UpdateAppearance(RecorderState.Disconnected);
        }

        public void _form_ToggleResetOperate()
        {
            ToggleResetOperate();
        }

        public void UpdateLanguage()
        {
            // Re-applies the current state to the form without changing it.
            _form.SetRecorderState(_recorderState);
        }

        private void _form_WindowClosed()
        {
            // Closing the window stops a running stream and returns to Ready; the graph is emptied
            // in every case.
            if (_recorderState == RecorderState.Streaming)
            {
                StopStreaming();
                UpdateAppearance(RecorderState.Ready);
            }
            _graph.Empty();
            _form.Hide();
        }

        private void _form_StartPressed()
        {
            // Default work-off interval handed to the graph; StartStreaming may raise it to 100.
            int workOffInterval = 50;
            if (StartStreaming(ref workOffInterval))
            {
                _form.SetTimeWindow(_graph.FrameWidth);
                _graph.SetDescription(_moduleNameConnected, _xUnit, _engineeringUnitConnected);
                _graph.Start(workOffInterval);
                UpdateAppearance(RecorderState.Streaming);
            }
            else
            {
                UpdateAppearance(RecorderState.Ready);
            }
        }

        private void _form_StopPressed()
        {
            Stop();
        }

        private void _form_TimeFrameChanged(int p_seconds)
        {
            _graph.FrameWidth = p_seconds;
        }

        /// <summary>
        /// Returns false when no writable recording directory is confirmed, otherwise true, even
        /// when StartRecording returns early because the shared file state is busy.
        /// </summary>
        private bool _form_RecordChecked(bool p_Checked)
        {
            if (p_Checked)
            {
                string dialogDescription = MELDEVO.Language.LangMan.TranslateText("Recording path for streaming", "Text");
                if (!FileUser.HaveDirectoryToWrite("LineRecorder_DirectoryRecording", dialogDescription))
                {
                    return false;
                }
                // The header takes the module name and bracketed unit set by the last successful
                // start.
                _fileWriteRecorder.StartRecording(_moduleNameConnected, _xUnit, _engineeringUnitConnected);
            }
            else
            {
                _fileWriteRecorder.Close();
            }
            return true;
        }

        private void _form_FileOpen()
        {
            if (_recorderState == RecorderState.Streaming) return;
            
            // OpenFile itself also refuses while a recording file is open, since both recorders
            // share one static file state.
            if (_fileOpenRecorder.OpenFile())
            {
                string windowTitle = "";
                string xTitle = "";
                string yTitle = "";
                _fileOpenRecorder.GetDescription(ref windowTitle, ref xTitle, ref yTitle);
                // Inverted defaults; GetValues overwrites them after a successful OpenFile.
                double minX = Double.MaxValue;
                double maxX = Double.MinValue;
                double minY = Double.MaxValue;
                double maxY = Double.MinValue;
                PointPairList pointsInFile = new PointPairList();
                _fileOpenRecorder.GetValues(pointsInFile, ref minX, ref maxX, ref minY, ref maxY);
                // Closing right after copying releases the shared file state so recording or
                // another load can follow.
                _fileOpenRecorder.Close();
                _graph.LoadFile(pointsInFile, windowTitle, xTitle, yTitle, minX, maxX, minY, maxY);
                _form.RefreshGraph();
            }
        }

        private void _form_ChooseDirectory()
        {
            string dialogDescription = MELDEVO.Language.LangMan.TranslateText("Recording path for streaming", "Text");
            FileUser.ChooseDirectory("LineRecorder_DirectoryRecording", dialogDescription);
        }

        public void Stop()
        {
            if (_recorderState != RecorderState.Streaming) return;

            StopStreaming();
            UpdateAppearance(RecorderState.Ready);
        }

        public void MenueClicked()
        {
            if (_form.Visible)
            {
                // Hiding through the close handler makes sure streaming stops and the graph is
                // cleared.
                _form_WindowClosed();
            }
            else
            {
                _form.Show();
            }
        }
        
        public void SetConnected(string p_ModulnameConnected, byte[] p_IPAddressConnected)
        {
            // Ignored unless Disconnected, so connecting again while Ready or Streaming keeps the
            // first module's name and address.
            if (_recorderState != RecorderState.Disconnected) return;

            _moduleNameConnected = p_ModulnameConnected;
            _ipAddressConnected = p_IPAddressConnected;

            UpdateAppearance(RecorderState.Ready);
        }

        public void SetDisconnected()
        {
            if (_recorderState == RecorderState.Disconnected) return;

            // Streaming is torn down first, then the state drops straight to Disconnected.
            if (_recorderState == RecorderState.Streaming)
            {
                StopStreaming();
            }

            UpdateAppearance(RecorderState.Disconnected);
        }

        private bool StartStreaming(ref int p_workOffInterval)
        {
            // Both host events must be subscribed and the recorder must be Ready.
            if (PrepareStreaming == null || SetStreaming == null) return false;
            if (_recorderState != RecorderState.Ready) return false;

            int
                ownPort = 0;
            byte[]
                ownIPAddress = new byte[4];
            string
                engineeringUnit = "XXX";
            float
                streamingRate = 1;

            // The host fills the values through the ref parameters and may also replace the module
            // name; a false return aborts the start.
            if (PrepareStreaming(ref _moduleNameConnected, ref ownPort, ref ownIPAddress, ref engineeringUnit, ref streamingRate))
            {
                // The queue listens on ownPort (bound here) for datagrams sent from the module's
                // ownPort + 1 (Start below).
                if (!_queue.PortIsAvailable(ownIPAddress, ownPort))
                {
                    MELDEVO.Language.MsgBox.Show("The port setting is currently used by another application. Please change your port setting to a different value.");
                    return false;
                }
                // Compares the rate with twice the interval: with the default 50, a rate of 150
                // raises the interval to 100, while a rate of 80 keeps 50.
                if (streamingRate > (p_workOffInterval * 2))
                {
                    p_workOffInterval = 100;
                }
                // The unit is wrapped in brackets for the axis label, so XXX becomes [XXX].
                _engineeringUnitConnected = "[" + engineeringUnit + "]";
                _queue.Start(_ipAddressConnected, ownPort + 1);
                SetStreaming(true);
                return true;
            }
            return false;
        }

        private void StopStreaming()
        {
            // The host stops streaming first, then the queue stops receiving, then any recording
            // file is flushed and closed.
            SetStreaming(false);
            if (_queue != null)
            {
                _queue.Stop();
            }
            _fileWriteRecorder.Close();
        }

        private void UpdateAppearance(RecorderState p_recorderState)
        {
            _recorderState = p_recorderState;
            _form.SetRecorderState(_recorderState);
        }

        private void _queue_MessageReceived(PacketData p_packetData, int p_countInQueue)
        {
            // Every packet is offered to the writer, which ignores it unless a recording is
            // running.
            _fileWriteRecorder.NewData(p_packetData);
            
            // The queue backlog count goes to the graph, which returns whether the form should
            // repaint.
            if (_graph.NewData(p_packetData, p_countInQueue))
            {
                _form.RefreshGraph();
            }
        }
    }
}
