namespace MELDEVO.Dialogs
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using MELDEVO.Controls.Graph;
    using MELDEVO.Language;

    public class FormLineRecorder : Form
    {
        public event ButtonRecordChecked CheckedRecord;
        public event ButtonPressedEventHandler ChooseDirectory;
        public event ButtonPressedEventHandler FileOpen;
        public event ButtonPressedEventHandler StartPressed;
        public event ButtonPressedEventHandler StopPressed;

        public event NewTimeFrame TimeFrameChanged;

        public event SpacePressed ToggleResetOperate;

        public event WindowClosedEventHandler WindowClosed;

        private bool _stopChange;

        public FormLineRecorder()
        {
            InitializeComponent();
        }

        public ZedGraph.GraphPane Initialize()
        {
            _graphLineRecorder.Translate += _graph_Translate;

            return _graphLineRecorder.GraphPane;
        }

        public string _graph_Translate(string p_Text)
        {
            return LangMan.TranslateText(p_Text, "Text");
        }

        public void SetTimeWindow(int p_seconds)
        {
            _textBoxTimeRange.Text = p_seconds.ToString();
        }

        public void RefreshGraph()
        {
            if (InvokeRequired)
            {
                var l_deleg = new InvokeRefresh(RefreshGraph);
                Invoke(l_deleg);
            }
            else
            {
                _graphLineRecorder.AxisChange();
                Refresh();
            }
        }

        private void FormLineRecorder_Load(object sender, EventArgs e)
        {
            LangMan.Attach(this);
            LangMan.TranslateForm(this);
        }

        private void FormLineRecorder_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            if (WindowClosed != null)
            {
                WindowClosed();
            }
        }

        private void FormLineRecorder_FormClosed(object sender, FormClosedEventArgs e)
        {
            LangMan.Detach(this);
        }

        private void _toggleButtonTimeRange_CheckedChanged(object sender, EventArgs e)
        {
            ShowTimeFrameControl(_toggleButtonTimeRange.Checked);
        }

        private void ShowTimeFrameControl(bool p_show)
        {
            if (p_show)
            {
                _graphLineRecorder.Height = Height - 98;
                _groupBoxTimeRange.Visible = true;
            }
            else
            {
                _graphLineRecorder.Height = Height - 50;
                _groupBoxTimeRange.Visible = false;
            }
        }

        private void _trackBarTimeRange_ValueChanged(object sender, EventArgs e)
        {
            if (_stopChange)
            {
                _stopChange = false;
                return;
            }
            _stopChange = true;

            if (_trackBarTimeRange.Value < 150)
            {
                _textBoxTimeRange.Text = _trackBarTimeRange.Value.ToString();
            }
            else
            {
                _textBoxTimeRange.Text = ((int) (65.66*_trackBarTimeRange.Value - 9699)).ToString();
            }
            _stopChange = false;
        }

        private void _textBoxTimeRange_TextChanged(object sender, EventArgs e)
        {
            if (_stopChange)
            {
                _stopChange = false;
                return;
            }
            _stopChange = true;
            if (_textBoxTimeRange.Text != "")
            {
                var l_value = int.Parse(_textBoxTimeRange.Text);
                if (l_value < 150)
                {
                    _trackBarTimeRange.Value = Math.Max(l_value, _trackBarTimeRange.Minimum);
                }
                else
                {
                    _trackBarTimeRange.Value = (int) (l_value/65.66 + 147.71550411209262);
                }
            }
            _stopChange = false;
        }

        private void _textBoxTimeRange_KeyDown(object sender, KeyEventArgs e)
        {
            if ((_textBoxTimeRange.Text.Length != 4) && (e.Modifiers == Keys.None) && (((e.KeyValue >= 48) && (e.KeyValue <= 57)) ||
                ((e.KeyValue >= 96) && (e.KeyValue <= 105))) || e.KeyValue == 8)
            {
                // accept
            }
            else
            {
                e.SuppressKeyPress = true;
            }
        }

        private void _buttonTimeRange_Click(object sender, EventArgs e)
        {
            if (_textBoxTimeRange.Text == "")
            {
                _textBoxTimeRange.Text = "1";
            }
            var l_seconds = int.Parse(_textBoxTimeRange.Text);
            TimeFrameChanged(l_seconds);
        }

        public void SetRecorderState(RecorderState p_state)
        {
            switch (p_state)
            {
                case RecorderState.Disconnected:
                    _toggleButtonStartStop.Text = LangMan.TranslateText("Startbutton", "Text");
                    _toggleButtonStartStop.ImageIndex = 5;
                    _toggleButtonStartStop.Enabled = false;
                    _toggleButtonRecord.Enabled = false;
                    IllustrateRecordButton();
                    _buttonDirectory.Enabled = true;
                    _buttonOpen.Enabled = true;
                    _toggleButtonTimeRange.Checked = false;
                    _toggleButtonTimeRange.Enabled = false;
                    break;
                case RecorderState.Ready:
                    _toggleButtonStartStop.Text = LangMan.TranslateText("Startbutton", "Text");
                    _toggleButtonStartStop.ImageIndex = 5;
                    _toggleButtonStartStop.Enabled = true;
                    _toggleButtonStartStop.Checked = false;
                    _toggleButtonRecord.Enabled = false;
                    IllustrateRecordButton();
                    _buttonDirectory.Enabled = true;
                    _buttonOpen.Enabled = true;
                    _toggleButtonTimeRange.Checked = false;
                    _toggleButtonTimeRange.Enabled = false;
                    break;
                case RecorderState.Streaming:
                    _toggleButtonStartStop.Text = LangMan.TranslateText("Stopbutton", "Text");
                    _toggleButtonStartStop.ImageIndex = 4;
                    _toggleButtonStartStop.Enabled = true;
                    _toggleButtonRecord.Enabled = true;
                    IllustrateRecordButton();
                    _buttonOpen.Enabled = false;
                    _toggleButtonTimeRange.Enabled = true;
                    break;
            }
        }

        private void IllustrateRecordButton()
        {
            if (_toggleButtonRecord.Checked)
            {
                _toggleButtonRecord.ImageIndex = 8;
                _toggleButtonRecord.Text = LangMan.TranslateText("StopRecordButton", "Text");
            }
            else
            {
                _toggleButtonRecord.ImageIndex = 3;
                _toggleButtonRecord.Text = LangMan.TranslateText("StartRecordButton", "Text");
            }
        }

        private void toggleStartStop()
        {
            _toggleButtonStartStop.Checked = !_toggleButtonStartStop.Checked;

            if (_toggleButtonStartStop.Checked)
            {
                if (StartPressed != null)
                {
                    StartPressed();
                }
            }
            else
            {
                _toggleButtonRecord.Checked = false;
                IllustrateRecordButton();
                if (StopPressed != null)
                {
                    StopPressed();
                }
            }
        }

        private void _toggleButtonStartStop_MouseClick(object sender, MouseEventArgs e)
        {
            toggleStartStop();
        }

        private void _toggleButtonStartStop_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                toggleStartStop();
            }
            else if (e.KeyValue == 32)
            {
                ToggleResetOperate();
            }
        }

        private void toggleRecord()
        {
            _toggleButtonRecord.Checked = !_toggleButtonRecord.Checked;

            if (CheckedRecord != null)
            {
                if (!CheckedRecord(_toggleButtonRecord.Checked))
                {
                    _toggleButtonRecord.Checked = false;
                }
                IllustrateRecordButton();
                _buttonDirectory.Enabled = !_toggleButtonRecord.Checked;
            }
        }

        private void _toggleButtonRecord_MouseClick(object sender, MouseEventArgs e)
        {
            toggleRecord();
        }

        private void _toggleButtonRecord_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                toggleRecord();
            }
            else if (e.KeyValue == 32)
            {
                ToggleResetOperate();
            }
        }

        private void buttonDirectory()
        {
            if (ChooseDirectory != null)
            {
                ChooseDirectory();
            }
        }

        private void _buttonDirectory_MouseClick(object sender, MouseEventArgs e)
        {
            buttonDirectory();
        }

        private void _buttonDirectory_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                buttonDirectory();
            }
            else if (e.KeyValue == 32)
            {
                ToggleResetOperate();
            }
        }

        private void buttonOpen()
        {
            if (FileOpen != null)
            {
                FileOpen();
            }
        }

        private void _buttonOpen_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                buttonOpen();
            }
            else if (e.KeyValue == 32)
            {
                ToggleResetOperate();
            }
        }

        private void _buttonOpen_MouseClick(object sender, MouseEventArgs e)
        {
            buttonOpen();
        }

        private void _buttonPrint_MouseClick(object sender, MouseEventArgs e)
        {
            _graphLineRecorder.DoPrint();
        }

        private void _buttonPrint_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                _graphLineRecorder.DoPrint();
            }
            else if (e.KeyValue == 32)
            {
                ToggleResetOperate();
            }
        }

        private void _buttonSaveAs_MouseClick(object sender, MouseEventArgs e)
        {
            _graphLineRecorder.SaveAs();
        }

        private void _buttonSaveAs_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                _graphLineRecorder.SaveAs();
            }
            else if (e.KeyValue == 32)
            {
                ToggleResetOperate();
            }
        }

        private void buttonClose()
        {
            if (WindowClosed != null)
            {
                WindowClosed();
            }
        }

        private void _buttonClose_MouseClick(object sender, MouseEventArgs e)
        {
            buttonClose();
        }

        private void _buttonClose_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                buttonClose();
            }
            else if (e.KeyValue == 32)
            {
                ToggleResetOperate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof (FormLineRecorder));
            _imageList = new ImageList(components);
            _buttonClose = new Button();
            _buttonOpen = new Button();
            _toggleButtonRecord = new CheckBox();
            _trackBarTimeRange = new TrackBar();
            _groupBoxTimeRange = new GroupBox();
            _textBoxTimeRange = new TextBox();
            _buttonTimeRange = new Button();
            _label_second = new Label();
            _toggleButtonTimeRange = new CheckBox();
            _toggleButtonStartStop = new CheckBox();
            _buttonDirectory = new Button();
            _buttonPrint = new Button();
            _buttonSaveAs = new Button();
            _groupBoxRecording = new GroupBox();
            _groupBoxImage = new GroupBox();
            _groupBoxStart = new GroupBox();
            _graphLineRecorder = new MELDEVO.Controls.Graph.GraphControl();
            ((ISupportInitialize)(_trackBarTimeRange)).BeginInit();
            _groupBoxTimeRange.SuspendLayout();
            _groupBoxRecording.SuspendLayout();
            _groupBoxImage.SuspendLayout();
            _groupBoxStart.SuspendLayout();
            SuspendLayout();
            // 
            // _imageList
            // 
            _imageList.ImageStream = ((ImageListStreamer) (resources.GetObject("_imageList.ImageStream")));
            _imageList.TransparentColor = Color.Transparent;
            _imageList.Images.SetKeyName(0, "DataContainer_MoveNextHS.png");
            _imageList.Images.SetKeyName(1, "openHS.png");
            _imageList.Images.SetKeyName(2, "PauseRecorderHS.png");
            _imageList.Images.SetKeyName(3, "RecordHS.png");
            _imageList.Images.SetKeyName(4, "StopHS.png");
            _imageList.Images.SetKeyName(5, "PlayHS.png");
            _imageList.Images.SetKeyName(6, "event2.png");
            _imageList.Images.SetKeyName(7, "clock.png");
            _imageList.Images.SetKeyName(8, "PauseHS.png");
            _imageList.Images.SetKeyName(9, "File_small.PNG");
            _imageList.Images.SetKeyName(10, "PrintHS.png");
            _imageList.Images.SetKeyName(11, "Folder.PNG");
            // 
            // _buttonClose
            // 
            _buttonClose.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            _buttonClose.Location = new Point(540, 439);
            _buttonClose.Name = "_buttonClose";
            _buttonClose.Size = new Size(93, 23);
            _buttonClose.TabIndex = 6;
            _buttonClose.Text = "Close";
            _buttonClose.UseVisualStyleBackColor = true;
            _buttonClose.PreviewKeyDown += _buttonClose_PreviewKeyDown;
            _buttonClose.MouseClick += _buttonClose_MouseClick;
            // 
            // _buttonOpen
            // 
            _buttonOpen.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _buttonOpen.ImageAlign = ContentAlignment.MiddleLeft;
            _buttonOpen.ImageIndex = 1;
            _buttonOpen.ImageList = _imageList;
            _buttonOpen.Location = new Point(6, 77);
            _buttonOpen.Name = "_buttonOpen";
            _buttonOpen.Size = new Size(93, 23);
            _buttonOpen.TabIndex = 3;
            _buttonOpen.Text = "Open";
            _buttonOpen.TextAlign = ContentAlignment.MiddleRight;
            _buttonOpen.UseVisualStyleBackColor = true;
            _buttonOpen.PreviewKeyDown += _buttonOpen_PreviewKeyDown;
            _buttonOpen.MouseClick += _buttonOpen_MouseClick;
            // 
            // _toggleButtonRecord
            // 
            _toggleButtonRecord.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _toggleButtonRecord.Appearance = Appearance.Button;
            _toggleButtonRecord.AutoCheck = false;
            _toggleButtonRecord.ImageAlign = ContentAlignment.MiddleLeft;
            _toggleButtonRecord.ImageIndex = 3;
            _toggleButtonRecord.ImageList = _imageList;
            _toggleButtonRecord.Location = new Point(6, 19);
            _toggleButtonRecord.Name = "_toggleButtonRecord";
            _toggleButtonRecord.Size = new Size(93, 23);
            _toggleButtonRecord.TabIndex = 1;
            _toggleButtonRecord.Text = "Record";
            _toggleButtonRecord.TextAlign = ContentAlignment.MiddleRight;
            _toggleButtonRecord.UseVisualStyleBackColor = true;
            _toggleButtonRecord.MouseClick += _toggleButtonRecord_MouseClick;
            _toggleButtonRecord.KeyDown += _toggleButtonRecord_KeyDown;
            // 
            // _trackBarTimeRange
            // 
            _trackBarTimeRange.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            _trackBarTimeRange.AutoSize = false;
            _trackBarTimeRange.Location = new Point(5, 13);
            _trackBarTimeRange.Maximum = 300;
            _trackBarTimeRange.Minimum = 1;
            _trackBarTimeRange.Name = "_trackBarTimeRange";
            _trackBarTimeRange.Size = new Size(424, 21);
            _trackBarTimeRange.TabIndex = 8;
            _trackBarTimeRange.TabStop = false;
            _trackBarTimeRange.TickFrequency = 10;
            _trackBarTimeRange.Value = 1;
            _trackBarTimeRange.ValueChanged += _trackBarTimeRange_ValueChanged;
            // 
            // _groupBoxTimeRange
            // 
            _groupBoxTimeRange.Anchor = (((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            _groupBoxTimeRange.Controls.Add(_textBoxTimeRange);
            _groupBoxTimeRange.Controls.Add(_buttonTimeRange);
            _groupBoxTimeRange.Controls.Add(_trackBarTimeRange);
            _groupBoxTimeRange.Controls.Add(_label_second);
            _groupBoxTimeRange.Location = new Point(12, 420);
            _groupBoxTimeRange.Name = "_groupBoxTimeRange";
            _groupBoxTimeRange.Size = new Size(526, 42);
            _groupBoxTimeRange.TabIndex = 9;
            _groupBoxTimeRange.TabStop = false;
            _groupBoxTimeRange.Text = "Time range";
            _groupBoxTimeRange.Visible = false;
            // 
            // _textBoxTimeRange
            // 
            _textBoxTimeRange.Location = new Point(410, 14);
            _textBoxTimeRange.Name = "_textBoxTimeRange";
            _textBoxTimeRange.Size = new Size(44, 20);
            _textBoxTimeRange.TabIndex = 10;
            _textBoxTimeRange.TabStop = false;
            _textBoxTimeRange.TextChanged += _textBoxTimeRange_TextChanged;
            _textBoxTimeRange.KeyDown += _textBoxTimeRange_KeyDown;
            // 
            // _buttonTimeRange
            // 
            _buttonTimeRange.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _buttonTimeRange.ImageAlign = ContentAlignment.MiddleLeft;
            _buttonTimeRange.ImageIndex = 6;
            _buttonTimeRange.ImageList = _imageList;
            _buttonTimeRange.Location = new Point(497, 12);
            _buttonTimeRange.Name = "_buttonTimeRange";
            _buttonTimeRange.Size = new Size(23, 23);
            _buttonTimeRange.TabIndex = 11;
            _buttonTimeRange.TabStop = false;
            _buttonTimeRange.UseVisualStyleBackColor = true;
            _buttonTimeRange.Click += _buttonTimeRange_Click;
            // 
            // _label_second
            // 
            _label_second.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _label_second.AutoSize = true;
            _label_second.Location = new Point(482, 17);
            _label_second.Name = "_label_second";
            _label_second.Size = new Size(12, 13);
            _label_second.TabIndex = 12;
            _label_second.Text = "s";
            // 
            // _toggleButtonTimeRange
            // 
            _toggleButtonTimeRange.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _toggleButtonTimeRange.Appearance = Appearance.Button;
            _toggleButtonTimeRange.ImageAlign = ContentAlignment.MiddleLeft;
            _toggleButtonTimeRange.ImageIndex = 7;
            _toggleButtonTimeRange.ImageList = _imageList;
            _toggleButtonTimeRange.Location = new Point(540, 391);
            _toggleButtonTimeRange.Name = "_toggleButtonTimeRange";
            _toggleButtonTimeRange.Size = new Size(93, 23);
            _toggleButtonTimeRange.TabIndex = 13;
            _toggleButtonTimeRange.TabStop = false;
            _toggleButtonTimeRange.Text = "Time range";
            _toggleButtonTimeRange.TextAlign = ContentAlignment.MiddleRight;
            _toggleButtonTimeRange.UseVisualStyleBackColor = true;
            _toggleButtonTimeRange.Visible = false;
            _toggleButtonTimeRange.CheckedChanged += _toggleButtonTimeRange_CheckedChanged;
            // 
            // _toggleButtonStartStop
            // 
            _toggleButtonStartStop.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _toggleButtonStartStop.Appearance = Appearance.Button;
            _toggleButtonStartStop.AutoCheck = false;
            _toggleButtonStartStop.ImageAlign = ContentAlignment.MiddleLeft;
            _toggleButtonStartStop.ImageIndex = 5;
            _toggleButtonStartStop.ImageList = _imageList;
            _toggleButtonStartStop.Location = new Point(6, 19);
            _toggleButtonStartStop.Name = "_toggleButtonStartStop";
            _toggleButtonStartStop.Size = new Size(93, 23);
            _toggleButtonStartStop.TabIndex = 0;
            _toggleButtonStartStop.Text = "Start";
            _toggleButtonStartStop.TextAlign = ContentAlignment.MiddleRight;
            _toggleButtonStartStop.UseVisualStyleBackColor = true;
            _toggleButtonStartStop.MouseClick += _toggleButtonStartStop_MouseClick;
            _toggleButtonStartStop.KeyDown += _toggleButtonStartStop_KeyDown;
            // 
            // _buttonDirectory
            // 
            _buttonDirectory.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _buttonDirectory.ImageAlign = ContentAlignment.MiddleLeft;
            _buttonDirectory.ImageIndex = 11;
            _buttonDirectory.ImageList = _imageList;
            _buttonDirectory.Location = new Point(6, 48);
            _buttonDirectory.Name = "_buttonDirectory";
            _buttonDirectory.Size = new Size(93, 23);
            _buttonDirectory.TabIndex = 2;
            _buttonDirectory.Text = "Directory";
            _buttonDirectory.TextAlign = ContentAlignment.MiddleRight;
            _buttonDirectory.UseVisualStyleBackColor = true;
            _buttonDirectory.PreviewKeyDown += _buttonDirectory_PreviewKeyDown;
            _buttonDirectory.MouseClick += _buttonDirectory_MouseClick;
            // 
            // _buttonPrint
            // 
            _buttonPrint.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _buttonPrint.ImageAlign = ContentAlignment.MiddleLeft;
            _buttonPrint.ImageIndex = 10;
            _buttonPrint.ImageList = _imageList;
            _buttonPrint.Location = new Point(6, 19);
            _buttonPrint.Name = "_buttonPrint";
            _buttonPrint.Size = new Size(93, 23);
            _buttonPrint.TabIndex = 4;
            _buttonPrint.Text = "Print...";
            _buttonPrint.TextAlign = ContentAlignment.MiddleRight;
            _buttonPrint.UseVisualStyleBackColor = true;
            _buttonPrint.PreviewKeyDown += _buttonPrint_PreviewKeyDown;
            _buttonPrint.MouseClick += _buttonPrint_MouseClick;
            // 
            // _buttonSaveAs
            // 
            _buttonSaveAs.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _buttonSaveAs.ImageAlign = ContentAlignment.MiddleLeft;
            _buttonSaveAs.ImageIndex = 9;
            _buttonSaveAs.ImageList = _imageList;
            _buttonSaveAs.Location = new Point(6, 48);
            _buttonSaveAs.Name = "_buttonSaveAs";
            _buttonSaveAs.Size = new Size(93, 23);
            _buttonSaveAs.TabIndex = 5;
            _buttonSaveAs.Text = "Save As...";
            _buttonSaveAs.TextAlign = ContentAlignment.MiddleRight;
            _buttonSaveAs.UseVisualStyleBackColor = true;
            _buttonSaveAs.PreviewKeyDown += _buttonSaveAs_PreviewKeyDown;
            _buttonSaveAs.MouseClick += _buttonSaveAs_MouseClick;
            // 
            // _groupBoxRecording
            // 
            _groupBoxRecording.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            _groupBoxRecording.Controls.Add(_buttonDirectory);
            _groupBoxRecording.Controls.Add(_toggleButtonRecord);
            _groupBoxRecording.Controls.Add(_buttonOpen);
            _groupBoxRecording.Location = new Point(524, 84);
            _groupBoxRecording.Name = "_groupBoxRecording";
            _groupBoxRecording.Size = new Size(109, 112);
            _groupBoxRecording.TabIndex = 14;
            _groupBoxRecording.TabStop = false;
            _groupBoxRecording.Text = "File Recording";
            // 
            // _groupBoxImage
            // 
            _groupBoxImage.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            _groupBoxImage.Controls.Add(_buttonPrint);
            _groupBoxImage.Controls.Add(_buttonSaveAs);
            _groupBoxImage.Location = new Point(524, 208);
            _groupBoxImage.Name = "_groupBoxImage";
            _groupBoxImage.Size = new Size(109, 85);
            _groupBoxImage.TabIndex = 15;
            _groupBoxImage.TabStop = false;
            _groupBoxImage.Text = "Image";
            // 
            // _groupBoxStart
            // 
            _groupBoxStart.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            _groupBoxStart.Controls.Add(_toggleButtonStartStop);
            _groupBoxStart.Location = new Point(524, 12);
            _groupBoxStart.Name = "_groupBoxStart";
            _groupBoxStart.Size = new Size(109, 54);
            _groupBoxStart.TabIndex = 16;
            _groupBoxStart.TabStop = false;
            _groupBoxStart.Text = "Line recorder";
            // 
            // _graphLineRecorder
            // 
            _graphLineRecorder.Anchor = (((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            _graphLineRecorder.Location = new Point(12, 12);
            _graphLineRecorder.Name = "_graphLineRecorder";
            _graphLineRecorder.ScrollGrace = 0;
            _graphLineRecorder.ScrollMaxX = 0;
            _graphLineRecorder.ScrollMaxY = 0;
            _graphLineRecorder.ScrollMaxY2 = 0;
            _graphLineRecorder.ScrollMinX = 0;
            _graphLineRecorder.ScrollMinY = 0;
            _graphLineRecorder.ScrollMinY2 = 0;
            _graphLineRecorder.Size = new Size(500, 450);
            _graphLineRecorder.TabIndex = 7;
            _graphLineRecorder.TabStop = false;
            // 
            // FormLineRecorder
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(642, 474);
            Controls.Add(_groupBoxStart);
            Controls.Add(_groupBoxImage);
            Controls.Add(_groupBoxRecording);
            Controls.Add(_toggleButtonTimeRange);
            Controls.Add(_groupBoxTimeRange);
            Controls.Add(_buttonClose);
            Controls.Add(_graphLineRecorder);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Icon = ((Icon) (resources.GetObject("$this.Icon")));
            MaximumSize = new Size(920, 800);
            MinimumSize = new Size(480, 360);
            Name = "FormLineRecorder";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Line Recorder";
            Load += FormLineRecorder_Load;
            FormClosed += FormLineRecorder_FormClosed;
            FormClosing += FormLineRecorder_FormClosing;
            ((ISupportInitialize)(_trackBarTimeRange)).EndInit();
            _groupBoxTimeRange.ResumeLayout(false);
            _groupBoxTimeRange.PerformLayout();
            _groupBoxRecording.ResumeLayout(false);
            _groupBoxImage.ResumeLayout(false);
            _groupBoxStart.ResumeLayout(false);
            ResumeLayout(false);
        }

        public delegate void ButtonPressedEventHandler();

        public delegate bool ButtonRecordChecked(bool p_checked);

        private delegate void InvokeRefresh();

        public delegate void NewTimeFrame(int p_seconds);

        public delegate void SpacePressed();

        public delegate void WindowClosedEventHandler();

        private MELDEVO.Controls.Graph.GraphControl _graphLineRecorder;
        private Button _buttonClose;
        private Button _buttonOpen;
        private ImageList _imageList;
        private CheckBox _toggleButtonRecord;
        private IContainer components;
        private TrackBar _trackBarTimeRange;
        private GroupBox _groupBoxTimeRange;
        private Button _buttonTimeRange;
        private Label _label_second;
        private CheckBox _toggleButtonTimeRange;
        private TextBox _textBoxTimeRange;
        private CheckBox _toggleButtonStartStop;
        private Button _buttonDirectory;
        private Button _buttonPrint;
        private Button _buttonSaveAs;
        private GroupBox _groupBoxRecording;
        private GroupBox _groupBoxImage;
        private GroupBox _groupBoxStart;
    }
}
