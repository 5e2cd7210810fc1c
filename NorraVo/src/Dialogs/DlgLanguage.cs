/*
 * Fills a drop-down with the language names LangMan lists and preselects LangMan's current
 * language. Every choice is previewed at once by loading its file and retranslating this form. The
 * form registers with LangMan in Load and deregisters in FormClosing. OK and Cancel only set
 * DialogResult and hide the form. OK also stores the chosen name in FormMain.LanguageInSettings,
 * and Cancel stores nothing.
 */
using MELDEVO;
using MELDEVO.Language;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorraVo.Dialogs
{
    /// <summary>
    /// Lets the user pick the interface language. The choice is written to
    /// FormMain.LanguageInSettings only when OK is pressed.
    /// </summary>
    public class DlgLanguage : Form
    {
        private IContainer components;

        private Button _buttonOK;

        private Button _buttonCancel;

        private Label _labelToDo;

        private ComboBox _comboBoxLanguages;

        public DlgLanguage()
        {
            this.InitializeComponent();
        }

        private void InitComboBoxes()
        {
            // Clearing first keeps the entries unique if this runs again.
            this._comboBoxLanguages.Items.Clear();
            string[] languageList = LangMan.GetLanguageList();
            foreach (string item in languageList)
            {
                this._comboBoxLanguages.Items.Add(item);
            }

            // In a DropDownList, setting Text selects the matching entry. That raises
            // SelectedIndexChanged, which loads and applies the current language.
            this._comboBoxLanguages.Text = LangMan.Language;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            // In a DropDownList, Text is the selected entry. If LangMan.Language matched no entry
            // and the user picked nothing, Text is the empty string, and that is what gets stored.
            FormMain.LanguageInSettings = this._comboBoxLanguages.Text;
            // Hide keeps the form alive. FormClosing, and with it Detach, runs only when the form
            // is actually closed.
            base.Hide();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Hide();
        }

        private void DlgLanguage_Load(object sender, EventArgs e)
        {
            // Attach must come before InitComboBoxes, because filling the list already triggers
            // translation of this form.
            LangMan.Attach(this);
            this.InitComboBoxes();
        }

        private void _comboBoxLanguages_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each selection is previewed at once by loading its file and retranslating this
            // dialog.
            LangMan.LoadLanguageFile(this._comboBoxLanguages.Text);
            LangMan.TranslateForm(this);
        }

        private void DlgLanguage_FormClosing(object sender, FormClosingEventArgs e)
        {
            LangMan.Detach(this);
        }

        private void DlgLanguage_KeyDown(object sender, KeyEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the four controls at fixed positions and sets their default captions.
        /// ControlBox is off, so the title bar has no close button, and KeyPreview sends key
        /// presses to DlgLanguage_KeyDown first.
        /// </summary>
        private void InitializeComponent()
        {
            _buttonOK = new Button();
            _buttonCancel = new Button();
            _labelToDo = new Label();
            _comboBoxLanguages = new ComboBox();
            SuspendLayout();
            _buttonOK.Location = new System.Drawing.Point(122, 61);
            _buttonOK.Name = "_buttonOK";
            _buttonOK.Size = new System.Drawing.Size(75, 23);
            _buttonOK.TabIndex = 0;
            _buttonOK.Text = "OK";
            _buttonOK.UseVisualStyleBackColor = true;
            _buttonOK.Click += new EventHandler(buttonOk_Click);
            _buttonCancel.Location = new System.Drawing.Point(122, 91);
            _buttonCancel.Name = "_buttonCancel";
            _buttonCancel.Size = new System.Drawing.Size(75, 23);
            _buttonCancel.TabIndex = 1;
            _buttonCancel.Text = "Abbrechen";
            _buttonCancel.UseVisualStyleBackColor = true;
            _buttonCancel.Click += new EventHandler(buttonCancel_Click);
            _labelToDo.Location = new System.Drawing.Point(12, 9);
            _labelToDo.Name = "_labelToDo";
            _labelToDo.Size = new System.Drawing.Size(201, 17);
            _labelToDo.TabIndex = 2;
            _labelToDo.Text = "Wählen Sie die Programmsprache aus";
            _comboBoxLanguages.DropDownStyle = ComboBoxStyle.DropDownList;
            _comboBoxLanguages.FormattingEnabled = true;
            _comboBoxLanguages.Location = new System.Drawing.Point(15, 29);
            _comboBoxLanguages.Name = "_comboBoxLanguages";
            _comboBoxLanguages.Size = new System.Drawing.Size(182, 21);
            _comboBoxLanguages.TabIndex = 3;
            _comboBoxLanguages.SelectedIndexChanged += new EventHandler(_comboBoxLanguages_SelectedIndexChanged);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(210, 123);
            base.ControlBox = false;
            base.Controls.Add(_comboBoxLanguages);
            base.Controls.Add(_labelToDo);
            base.Controls.Add(_buttonCancel);
            base.Controls.Add(_buttonOK);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.KeyPreview = true;
            base.Name = "DlgLanguage";
            Text = "Spracheinstellung";
            base.FormClosing += new FormClosingEventHandler(DlgLanguage_FormClosing);
            base.Load += new EventHandler(DlgLanguage_Load);
            KeyDown += new KeyEventHandler(DlgLanguage_KeyDown);
            ResumeLayout(false);
        }
    }
}
