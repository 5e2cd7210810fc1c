/*
 * Runs the measuring chain calibration as a step machine: each press of the step button moves
 * _chainStep one step, from Intro through Started, Unloaded, Loaded and NewGain to
 * SuccessfullFinished. Every move goes through OnChainStep, which records the step, raises
 * ChainStepEvent and then refreshes the labels and which fields can be edited. The owner has to
 * set the input with SetMeasuringChainInputInterface before Start is pressed, because the step
 * button and PhysicalGain read it.
 */
using System;
using System.Windows.Forms;

using MELDEVO.Language;

namespace MELDEVO.Dialogs
{
    /// <summary>
    /// Walks the user through the measuring chain calibration. Each step is announced with
    /// ChainStepEvent; the owner sends what the step needs to the device.
    /// </summary>
    public partial class DlgMeasuringChain : Form
    {
        public delegate void ChainStepEventHandler(EChainStep eChainStep);
        /// <summary>
        /// Raised synchronously for each step, before the dialog updates its labels; no subscriber
        /// is required.
        /// </summary>
        public event ChainStepEventHandler ChainStepEvent;

        /// <summary>
        /// Null until SetMeasuringChainInputInterface is called.
        /// </summary>
        private IMeasuringChainInput _measuringChainInput;

        /// <summary>
        /// The step announced last; the step button moves on from here.
        /// </summary>
        private EChainStep _chainStep = EChainStep.Intro;

        public DlgMeasuringChain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The physical gain the user asked for: the measuring range in engineering units.
        /// </summary>
        public float PhysicalGain
        {
            get { return _measuringChainInput.PhysicalMeasurementRange; }
        }

        /// <summary>
        /// The force and range fields edit this input and the new sensitivity is read from it.
        /// </summary>
        public void SetMeasuringChainInputInterface(IMeasuringChainInput measuringChainInput)
        {
            _measuringChainInput = measuringChainInput;
            // NumericUpDown throws if a value lies outside the field's Minimum and Maximum, so the
            // input must start inside them.
            _numericUpDownForce.Value = (decimal)_measuringChainInput.PhysicalCalibrationForce;
            _numericUpDownRange.Value = (decimal)_measuringChainInput.PhysicalMeasurementRange;
        }

        private void OnChainStep(EChainStep eChainStep)
        {
            _chainStep = eChainStep;
            // Handlers run before ShowStep, so at Loaded the label reads NewSensitivity only after
            // the owner has handled that step.
            if (ChainStepEvent != null)
            {
                ChainStepEvent(eChainStep);
            }
            ShowStep();
        }

        private void ShowStep()
        {
            // Force can be edited only at Intro; range also at Loaded, so the user can change it
            // after seeing the new sensitivity.
            _numericUpDownForce.Enabled = (_chainStep == EChainStep.Intro);
            _numericUpDownRange.Enabled = (_chainStep == EChainStep.Intro || _chainStep == EChainStep.Loaded);
            // "Next" is the default, and only Intro and NewGain replace it.
            _buttonStep.Text = LangMan.TranslateText("Next", "Text");

            // SuccessfullFinished and Canceled leave the labels as they are.
            switch (_chainStep)
            {
                case EChainStep.Intro:
                    _labelStep.Text = LangMan.TranslateText("Enter the calibration force and the measuring range, then press Start.", "Text");
                    _buttonStep.Text = LangMan.TranslateText("Start", "Text");
                    break;
                case EChainStep.Started:
                    _labelStep.Text = LangMan.TranslateText("Unload the sensor, then press Next.", "Text");
                    break;
                case EChainStep.Unloaded:
                    _labelStep.Text = LangMan.TranslateText("Load the sensor with the calibration force, then press Next.", "Text");
                    break;
                case EChainStep.Loaded:
                    _labelSensitivity.Text = _measuringChainInput.NewSensitivity.ToString();
                    _labelStep.Text = LangMan.TranslateText("Check the new sensitivity and the measuring range, then press Next.", "Text");
                    break;
                case EChainStep.NewGain:
                    _labelStep.Text = LangMan.TranslateText("Press Finish to send the new sensitivity and gain to the device.", "Text");
                    _buttonStep.Text = LangMan.TranslateText("Finish", "Text");
                    break;
            }
        }

        private void _buttonStep_Click(object sender, EventArgs e)
        {
            switch (_chainStep)
            {
                case EChainStep.Intro:
                    // The fields are copied into the input before Started is raised, so handlers
                    // see the values the user entered.
                    _measuringChainInput.PhysicalCalibrationForce = (float)_numericUpDownForce.Value;
                    _measuringChainInput.PhysicalMeasurementRange = (float)_numericUpDownRange.Value;
                    OnChainStep(EChainStep.Started);
                    break;
                case EChainStep.Started:
                    OnChainStep(EChainStep.Unloaded);
                    break;
                case EChainStep.Unloaded:
                    OnChainStep(EChainStep.Loaded);
                    break;
                case EChainStep.Loaded:
                    // Only the range is read again here; the force stays as it was set at Start.
                    _measuringChainInput.PhysicalMeasurementRange = (float)_numericUpDownRange.Value;
                    OnChainStep(EChainStep.NewGain);
                    break;
                case EChainStep.NewGain:
                    OnChainStep(EChainStep.SuccessfullFinished);
                    // Setting DialogResult closes the form; FormClosing then sees
                    // SuccessfullFinished and raises no Canceled.
                    DialogResult = DialogResult.OK;
                    break;
            }
        }

        private void DlgMeasuringChain_Load(object sender, EventArgs e)
        {
            LangMan.Attach(this);
            LangMan.TranslateForm(this);
        }

        private void DlgMeasuringChain_Shown(object sender, EventArgs e)
        {
            // Intro is announced on Shown, so the first event fires once the dialog is visible.
            OnChainStep(EChainStep.Intro);
        }

        private void DlgMeasuringChain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by Cancel, Escape or the title bar before the end puts the originals back.
            if (_chainStep != EChainStep.SuccessfullFinished && _chainStep != EChainStep.Canceled)
            {
                // Raised at most once, because the step becomes Canceled; ShowStep then runs on a
                // form that is already closing.
                OnChainStep(EChainStep.Canceled);
            }
            LangMan.Detach(this);
        }

        private void DlgMeasuringChain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                GlobalInfo.ShowHelp("HelpTopic_Unknown", true);
            }
        }
    }
}
