/*
 * Combines four three-digit masked fields into one dotted IPv4 address editor, with read-only dot
 * boxes between them and a background text box that carries the shared error marker. Addresses go
 * in and out as a dotted string or as a four-byte array, and both setters leave the fields
 * unchanged when they reject input. Each field is checked as a 0–255 byte when it validates or
 * when ValidateControl runs, and a failure sets the error marker and CancelClosing. Focus and
 * mouse handlers switch the prompt character and select the whole field, and key handlers move
 * focus around the four fields in a ring.
 */
using System;
using System.Windows.Forms;

namespace MELDEVO.Controls.IpAddress
{
    public partial class UsrCtrlIpAddress : UserControl
    {
        /// <summary>
        /// Becomes true when a field check fails; only the public setter sets it back to false.
        /// </summary>
        private bool _cancelClosing;

        public bool CancelClosing
        {
            get { return _cancelClosing; }
            set { _cancelClosing = value; }
        }

        /// <summary>
        /// Write-only; besides toggling Enabled it sets the three dot boxes to the Window colour
        /// when enabled and the Control colour when disabled, so they match the field background.
        /// </summary>
        public bool ControlEnabled
        {
            set
            {
                Enabled = value;
                
                if (value)
                {
                    textBox1.BackColor = System.Drawing.SystemColors.Window;
                    textBox2.BackColor = System.Drawing.SystemColors.Window;
                    textBox3.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    textBox1.BackColor = System.Drawing.SystemColors.Control;
                    textBox2.BackColor = System.Drawing.SystemColors.Control;
                    textBox3.BackColor = System.Drawing.SystemColors.Control;
                }
            }
        }

        public string IpAddress
        {
            // Joins the raw field texts without parsing, so an empty field yields an empty slice,
            // e.g. "10..0.1".
            get { return _maskedTextBoxIP1.Text + "." + _maskedTextBoxIP2.Text + "." + _maskedTextBoxIP3.Text + "." + _maskedTextBoxIP4.Text; }
            set
            {
                string[] ipSlices = value.Split('.');

                if (ipSlices.Length != 4) return;

                try
                {
                    foreach (var item in ipSlices)
                    {
                        byte.Parse(item);
                    }
                    _maskedTextBoxIP1.Text = ipSlices[0];
                    _maskedTextBoxIP2.Text = ipSlices[1];
                    _maskedTextBoxIP3.Text = ipSlices[2];
                    _maskedTextBoxIP4.Text = ipSlices[3];
                }
                catch { return; }
               
            }
        }

        public byte[] IpAddressAsByteArray
        {
            get
            {
                // Throws if any field is empty or outside 0–255. After ValidateControl returns
                // true, and with no edit since, each field has already passed byte.TryParse, which
                // uses the same default parsing rules as byte.Parse.
                return new byte[4] { byte.Parse(_maskedTextBoxIP1.Text), byte.Parse(_maskedTextBoxIP2.Text), byte.Parse(_maskedTextBoxIP3.Text), byte.Parse(_maskedTextBoxIP4.Text) };
            }
            set
            {
                try
                {
                    // A null array throws here inside the try and is swallowed, just like a wrong
                    // length, leaving the fields unchanged. Each byte's ToString has at most three
                    // digits, so it fits the ### mask.
                    if (value.Length != 4) return;

                    _maskedTextBoxIP1.Text = value[0].ToString();
                    _maskedTextBoxIP2.Text = value[1].ToString();
                    _maskedTextBoxIP3.Text = value[2].ToString();
                    _maskedTextBoxIP4.Text = value[3].ToString();
                }
                catch { return; }
                
            }
        }

        public UsrCtrlIpAddress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks the fields in order 1 to 4 and stops at the first failure, so the error marker
        /// and CancelClosing come from that field. Each check also trims the field's text in place.
        /// </summary>
        public bool ValidateControl()
        {
            if (!ValidateIp1(new System.ComponentModel.CancelEventArgs()))
            {
                return false;
            }

            if (!ValidateIp2(new System.ComponentModel.CancelEventArgs()))
            {
                return false;
            }

            if (!ValidateIp3(new System.ComponentModel.CancelEventArgs()))
            {
                return false;
            }

            if (!ValidateIp4(new System.ComponentModel.CancelEventArgs()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the same per-field check that ValidateControl uses; the result is reported through
        /// the error marker and CancelClosing.
        /// </summary>
        private void _maskedTextBoxIP1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateIp1(e);
        }
   
        private void _maskedTextBoxIP2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateIp2(e);
        }

        private void _maskedTextBoxIP3_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateIp3(e);
        }

        private void _maskedTextBoxIP4_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateIp4(e);
        }

        /// <summary>
        /// Writes the trimmed text back into the box before validating, so later reads of Text,
        /// IpAddress and IpAddressAsByteArray see it trimmed.
        /// </summary>
        private bool ValidateIp1(System.ComponentModel.CancelEventArgs e)
        {
            _maskedTextBoxIP1.Text = _maskedTextBoxIP1.Text.Trim();

            return ValidateMaskedTextBox(_maskedTextBoxIP1);
        }

        private bool ValidateIp2(System.ComponentModel.CancelEventArgs e)
        {
            _maskedTextBoxIP2.Text = _maskedTextBoxIP2.Text.Trim();

            return ValidateMaskedTextBox(_maskedTextBoxIP2);
        }

        private bool ValidateIp3(System.ComponentModel.CancelEventArgs e)
        {
            _maskedTextBoxIP3.Text = _maskedTextBoxIP3.Text.Trim();

            return ValidateMaskedTextBox(_maskedTextBoxIP3);
        }

        private bool ValidateIp4(System.ComponentModel.CancelEventArgs e)
        {
            _maskedTextBoxIP4.Text = _maskedTextBoxIP4.Text.Trim();

            return ValidateMaskedTextBox(_maskedTextBoxIP4);
        }

        /// <summary>
        /// Returns whether the given box holds a byte value from 0 to 255. Example: with fields
        /// "10", "300", "0" and "1", validating the second field sets the marker. Validating the
        /// first field then returns true but leaves the marker, because the second field still
        /// fails TryParse.
        /// </summary>
        private bool ValidateMaskedTextBox(MaskedTextBox p_mskTextBox)
        {
            byte fieldValue;

            if (!byte.TryParse(p_mskTextBox.Text, out fieldValue))
            {
                // All four fields share one error marker on the backing text box.
                errorProvider1.SetError(_textBoxIP, "Min value: 0, Max value: 255");
                CancelClosing = true;
                return false;
            }
            else
            {
                // A passing field clears the shared marker only when no other field fails.
                if (byte.TryParse(_maskedTextBoxIP1.Text, out fieldValue) && byte.TryParse(_maskedTextBoxIP2.Text, out fieldValue)
                    && byte.TryParse(_maskedTextBoxIP3.Text, out fieldValue) && byte.TryParse(_maskedTextBoxIP4.Text, out fieldValue))
                {
                    errorProvider1.SetError(_textBoxIP, "");
                }
                return true;
            }
        }
     
        /// <summary>
        /// Clears the shared marker without checking any field and leaves CancelClosing as it is.
        /// </summary>
        public void ClearError()
        {
            errorProvider1.SetError(_textBoxIP, "");
        }

        /// <summary>
        /// Shows empty digit positions as underscores while the field has focus, and selects its
        /// contents so typing replaces the current number.
        /// </summary>
        private void _maskedTextBoxIP1_Enter(object sender, EventArgs e)
        {
            _maskedTextBoxIP1.PromptChar = '_';
            _maskedTextBoxIP1.SelectAll();
        }

        private void _maskedTextBoxIP2_Enter(object sender, EventArgs e)
        {
            _maskedTextBoxIP2.PromptChar = '_';
            _maskedTextBoxIP2.SelectAll();
        }

        private void _maskedTextBoxIP3_Enter(object sender, EventArgs e)
        {
            _maskedTextBoxIP3.PromptChar = '_';
            _maskedTextBoxIP3.SelectAll();
        }

        private void _maskedTextBoxIP4_Enter(object sender, EventArgs e)
        {
            _maskedTextBoxIP4.PromptChar = '_';
            _maskedTextBoxIP4.SelectAll();
        }

        /// <summary>
        /// Restores the blank prompt set in the designer, so an unfocused field shows no
        /// placeholder marks.
        /// </summary>
        private void _maskedTextBoxIP1_Leave(object sender, EventArgs e)
        {
            _maskedTextBoxIP1.PromptChar = ' ';
        }

        private void _maskedTextBoxIP2_Leave(object sender, EventArgs e)
        {
            _maskedTextBoxIP2.PromptChar = ' ';
        }

        private void _maskedTextBoxIP3_Leave(object sender, EventArgs e)
        {
            _maskedTextBoxIP3.PromptChar = ' ';
        }

        private void _maskedTextBoxIP4_Leave(object sender, EventArgs e)
        {
            _maskedTextBoxIP4.PromptChar = ' ';
        }

        /// <summary>
        /// Tab, carriage return (13) or character code 39 moves focus to the next field. The fourth
        /// field's handler sends focus back to the first, so the four fields form a ring.
        /// </summary>
        private void _maskedTextBoxIP1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\t' || e.KeyChar == ((char)39) || e.KeyChar == ((char)13))
               _maskedTextBoxIP2.Focus();
        }

        private void _maskedTextBoxIP2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\t' || e.KeyChar == ((char)39) || e.KeyChar == ((char)13))
                _maskedTextBoxIP3.Focus();
        }

        private void _maskedTextBoxIP3_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\t' || e.KeyChar == ((char)39) || e.KeyChar == ((char)13))
                _maskedTextBoxIP4.Focus();
        }

        private void _maskedTextBoxIP4_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\t' || e.KeyChar == ((char)39) || e.KeyChar == ((char)13))
                _maskedTextBoxIP1.Focus();
        }

        /// <summary>
        /// A click or double-click reselects the whole field, so the caret is not left inside the
        /// number and new typing replaces it.
        /// </summary>
        private void _maskedTextBoxIP1_Click(object sender, EventArgs e)
        {
            _maskedTextBoxIP1.SelectAll();
        }

        private void _maskedTextBoxIP1_DoubleClick(object sender, EventArgs e)
        {
            _maskedTextBoxIP1.SelectAll();
        }

        private void _maskedTextBoxIP2_Click(object sender, EventArgs e)
        {
            _maskedTextBoxIP2.SelectAll();
        }

        private void _maskedTextBoxIP2_DoubleClick(object sender, EventArgs e)
        {
            _maskedTextBoxIP2.SelectAll();
        }

        private void _maskedTextBoxIP3_Click(object sender, EventArgs e)
        {
            _maskedTextBoxIP3.SelectAll();
        }

        private void _maskedTextBoxIP3_DoubleClick(object sender, EventArgs e)
        {
            _maskedTextBoxIP3.SelectAll();
        }

        private void _maskedTextBoxIP4_Click(object sender, EventArgs e)
        {
            _maskedTextBoxIP4.SelectAll();
        }

        private void _maskedTextBoxIP4_DoubleClick(object sender, EventArgs e)
        {
            _maskedTextBoxIP4.SelectAll();
        }
    }
}
