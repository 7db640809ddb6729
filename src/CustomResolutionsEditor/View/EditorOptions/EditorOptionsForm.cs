using System;
using System.Windows.Forms;
using PowerLanguage.Editor.windows;

namespace CustomResolutionsEditor.View.EditorOptions {
	using ActiproSoftware.ComponentModel;
	using ActiproSoftware.SyntaxEditor;
	using System.Drawing;
	using System.Globalization;
	using SimplesNet;

	using Properties;

	/// <summary>
	/// Represents a Form that can be used to edit a SyntaxEditor's options.
	/// </summary>
	internal class EditorOptionsForm : Form {
		#region Private Fields
		// The Syntax Editor
		private SyntaxEditor editor;
        public static string RegMain {
            get {
                return "Custom Resolutions\\Editor Style";
            }
        }

        // The array of highlighting styles (per language)
		private readonly HighlightingStyle[][] highlightingStyles;

		// The array of fonts (per language)
		private readonly Font[] fonts;

		// Used to cancel updates to the selected highlighting style
		private bool ignoreUpdateRequest;

		// The current collection of languages
		private SyntaxLanguageCollection languages;

		// The selected highlighting style
		private HighlightingStyle selectedHighlightingStyle;
		private Label backColorLabel;
		private Label foreColorLabel;
		private CheckBox boldCheckBox;
		private Button okButton;
		private Button cancelButton;
		private ListBox styleListBox;
		private Label label2;
		private ComboBox languageDropDownList;
		private CheckBox italicCheckBox;
        private ColorButton backColorButton;
        private ColorButton foreColorButton;
        private Label label3;
		private CheckBox underlineCheckBox;
        private TextStylePreview sampleLabel;
		private ComboBox defaultFontSizeComboBox;
		private Label label1;
		private FontDropDownList defaultFontFaceComboBox;
		private Label label4;
		private Label label5;
		#endregion

		#region EditorOptionsForm
		/// <summary>
		/// Initializes a new instance of the <see cref="EditorOptionsForm"/> class.
		/// </summary>
		public EditorOptionsForm(SyntaxEditor editor) {
			InitializeComponent();

            this.editor = editor;

            // Initialize the languages, fonts and highlighting styles
			languages = SyntaxLanguage.GetLanguageCollection(editor.Document.Language);
			highlightingStyles = new HighlightingStyle[languages.Count][];
			fonts = new Font[languages.Count];

			for (int i = 0; i < languages.Count; i++) {
				SyntaxLanguage language = languages[i];
				languageDropDownList.Items.Add(language.Key);
				fonts[i] = (Font)editor.Font.Clone();
				highlightingStyles[i] = new HighlightingStyle[language.HighlightingStyles.Count];
				for (int j = 0; j < language.HighlightingStyles.Count; j++) highlightingStyles[i][j] = language.HighlightingStyles[j].Clone();
			}

			// Load the first language
			languageDropDownList.SelectedIndex = 0;
		}
		#endregion

		#region InitializeComponent
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditorOptionsForm));
            backColorButton = new ColorButton(Resources.BackColor);
            foreColorButton = new ColorButton(Resources.ForeColor);
			backColorLabel = new System.Windows.Forms.Label();
			foreColorLabel = new System.Windows.Forms.Label();
			boldCheckBox = new System.Windows.Forms.CheckBox();
			italicCheckBox = new System.Windows.Forms.CheckBox();
			okButton = new System.Windows.Forms.Button();
			cancelButton = new System.Windows.Forms.Button();
			sampleLabel = new TextStylePreview();
			styleListBox = new System.Windows.Forms.ListBox();
			label2 = new System.Windows.Forms.Label();
			languageDropDownList = new System.Windows.Forms.ComboBox();
			label3 = new System.Windows.Forms.Label();
			underlineCheckBox = new System.Windows.Forms.CheckBox();
			defaultFontSizeComboBox = new System.Windows.Forms.ComboBox();
			label1 = new System.Windows.Forms.Label();
			defaultFontFaceComboBox = new ActiproSoftware.SyntaxEditor.FontDropDownList();
			label4 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			SuspendLayout();
			// 
			// backColorButton
			// 
			this.backColorButton.BackColor = System.Drawing.SystemColors.Window;
			this.backColorButton.Color = System.Drawing.Color.Brown;
			this.backColorButton.ColorDlgPos = new System.Drawing.Point(202, 151);
			resources.ApplyResources(this.backColorButton, "backColorButton");
			this.backColorButton.Name = "backColorButton";
            this.backColorButton.UseVisualStyleBackColor = false;
			this.backColorButton.ColorChanged += new System.EventHandler(this.backColorButton_ColorChanged);
			// 
			// foreColorButton
			// 
			this.foreColorButton.BackColor = System.Drawing.SystemColors.Window;
			this.foreColorButton.Color = System.Drawing.Color.IndianRed;
			this.foreColorButton.ColorDlgPos = new System.Drawing.Point(202, 151);
			resources.ApplyResources(foreColorButton, "foreColorButton");
			foreColorButton.Name = "foreColorButton";
            foreColorButton.UseVisualStyleBackColor = false;
			foreColorButton.ColorChanged += new System.EventHandler(this.foreColorButton_ColorChanged);
			// 
			// backColorLabel
			// 
			resources.ApplyResources(backColorLabel, "backColorLabel");
			backColorLabel.Name = "backColorLabel";
			// 
			// foreColorLabel
			// 
			resources.ApplyResources(foreColorLabel, "foreColorLabel");
			foreColorLabel.Name = "foreColorLabel";
			// 
			// boldCheckBox
			// 
			resources.ApplyResources(boldCheckBox, "boldCheckBox");
			boldCheckBox.Name = "boldCheckBox";
			boldCheckBox.CheckedChanged += new System.EventHandler(this.boldCheckBox_CheckedChanged);
			// 
			// italicCheckBox
			// 
			resources.ApplyResources(italicCheckBox, "italicCheckBox");
			italicCheckBox.Name = "italicCheckBox";
			italicCheckBox.CheckedChanged += new System.EventHandler(this.italicCheckBox_CheckedChanged);
			// 
			// okButton
			// 
			resources.ApplyResources(okButton, "okButton");
			okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			okButton.Name = "okButton";
			okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			resources.ApplyResources(cancelButton, "cancelButton");
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.Name = "cancelButton";
			// 
			// sampleLabel
			// 
			resources.ApplyResources(sampleLabel, "sampleLabel");
			sampleLabel.Name = "sampleLabel";
			// 
			// styleListBox
			// 
			styleListBox.DisplayMember = "Name";
			resources.ApplyResources(styleListBox, "styleListBox");
			styleListBox.Name = "styleListBox";
			styleListBox.SelectedIndexChanged += new System.EventHandler(this.styleListBox_SelectedIndexChanged);
			// 
			// label2
			// 
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";
			// 
			// languageDropDownList
			// 
			languageDropDownList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(languageDropDownList, "languageDropDownList");
			languageDropDownList.Name = "languageDropDownList";
			languageDropDownList.SelectedIndexChanged += new System.EventHandler(this.languageDropDownList_SelectedIndexChanged);
			// 
			// label3
			// 
			resources.ApplyResources(label3, "label3");
			label3.Name = "label3";
			// 
			// underlineCheckBox
			// 
			resources.ApplyResources(underlineCheckBox, "underlineCheckBox");
			underlineCheckBox.Name = "underlineCheckBox";
			underlineCheckBox.CheckedChanged += new System.EventHandler(this.underlineCheckBox_CheckedChanged);
			// 
			// defaultFontSizeComboBox
			// 
			defaultFontSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			defaultFontSizeComboBox.Items.AddRange(new object[] {
            resources.GetString("defaultFontSizeComboBox.Items"),
            resources.GetString("defaultFontSizeComboBox.Items1"),
            resources.GetString("defaultFontSizeComboBox.Items2"),
            resources.GetString("defaultFontSizeComboBox.Items3"),
            resources.GetString("defaultFontSizeComboBox.Items4"),
            resources.GetString("defaultFontSizeComboBox.Items5"),
            resources.GetString("defaultFontSizeComboBox.Items6"),
            resources.GetString("defaultFontSizeComboBox.Items7"),
            resources.GetString("defaultFontSizeComboBox.Items8"),
            resources.GetString("defaultFontSizeComboBox.Items9"),
            resources.GetString("defaultFontSizeComboBox.Items10"),
            resources.GetString("defaultFontSizeComboBox.Items11"),
            resources.GetString("defaultFontSizeComboBox.Items12"),
            resources.GetString("defaultFontSizeComboBox.Items13"),
            resources.GetString("defaultFontSizeComboBox.Items14"),
            resources.GetString("defaultFontSizeComboBox.Items15"),
            resources.GetString("defaultFontSizeComboBox.Items16"),
            resources.GetString("defaultFontSizeComboBox.Items17"),
            resources.GetString("defaultFontSizeComboBox.Items18"),
            resources.GetString("defaultFontSizeComboBox.Items19"),
            resources.GetString("defaultFontSizeComboBox.Items20")});
			resources.ApplyResources(defaultFontSizeComboBox, "defaultFontSizeComboBox");
			defaultFontSizeComboBox.Name = "defaultFontSizeComboBox";
			defaultFontSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.fontComboBox_SelectedIndexChanged);
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// defaultFontFaceComboBox
			// 
			resources.ApplyResources(defaultFontFaceComboBox, "defaultFontFaceComboBox");
			defaultFontFaceComboBox.Name = "defaultFontFaceComboBox";
			defaultFontFaceComboBox.SelectedIndexChanged += new System.EventHandler(this.fontComboBox_SelectedIndexChanged);
			// 
			// label4
			// 
			resources.ApplyResources(label4, "label4");
			label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(label5, "label5");
			label5.Name = "label5";
			// 
			// EditorOptionsForm
			// 
			AcceptButton = okButton;
			resources.ApplyResources(this, "$this");
			CancelButton = cancelButton;
			Controls.Add(defaultFontSizeComboBox);
			Controls.Add(defaultFontFaceComboBox);
			Controls.Add(underlineCheckBox);
			Controls.Add(italicCheckBox);
			Controls.Add(languageDropDownList);
			Controls.Add(styleListBox);
			Controls.Add(sampleLabel);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			Controls.Add(boldCheckBox);
			Controls.Add(foreColorButton);
			Controls.Add(backColorButton);
			Controls.Add(label4);
			Controls.Add(label1);
			Controls.Add(label3);
			Controls.Add(label2);
			Controls.Add(foreColorLabel);
			Controls.Add(backColorLabel);
			Controls.Add(label5);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "EditorOptionsForm";
			ShowInTaskbar = false;
			Move += new System.EventHandler(this.ColorButtonsMove);
			ResumeLayout(false);
			PerformLayout();

		}
		#endregion

		#region Event Handlers
		#region ColorButtonsMove
		private void ColorButtonsMove(object sender, EventArgs eventArgs) {
			this.backColorButton.ColorDlgPos = new System.Drawing.Point(this.backColorButton.Location.X + this.Location.X, this.backColorButton.Location.Y + this.Location.Y);
			this.foreColorButton.ColorDlgPos = new System.Drawing.Point(this.foreColorButton.Location.X + this.Location.X, this.foreColorButton.Location.Y + this.Location.Y);
		}
		#endregion

		#region backColorButton_ColorChanged
		private void backColorButton_ColorChanged(object sender, EventArgs e) {
			UpdateHighlightingStyle();
		}
		#endregion

		#region boldCheckBox_CheckedChanged
		private void boldCheckBox_CheckedChanged(object sender, EventArgs e) {
			UpdateHighlightingStyle();
		}
		#endregion

		#region fontComboBox_SelectedIndexChanged
		private void fontComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			if ((defaultFontFaceComboBox.SelectedItem != null) && (defaultFontSizeComboBox.SelectedItem != null)) {
				fonts[languageDropDownList.SelectedIndex] = sampleLabel.Font = new Font(((FontDropDownList.FontFamilyData)defaultFontFaceComboBox.SelectedItem).Name, Convert.ToSingle(defaultFontSizeComboBox.SelectedItem));
			}
		}
		#endregion
		
		#region foreColorButton_ColorChanged
		private void foreColorButton_ColorChanged(object sender, EventArgs e) {
			UpdateHighlightingStyle();
		}
		#endregion

		#region italicCheckBox_CheckedChanged
		private void italicCheckBox_CheckedChanged(object sender, EventArgs e) {
			UpdateHighlightingStyle();
		}
		#endregion

		#region underlineCheckBox_CheckedChanged
		private void underlineCheckBox_CheckedChanged(object sender, EventArgs e) {
			UpdateHighlightingStyle();
		}
		#endregion

		#region languageDropDownList_SelectedIndexChanged
		private void languageDropDownList_SelectedIndexChanged(object sender, EventArgs e) {
			LoadLanguage(languageDropDownList.SelectedIndex);
		}
		#endregion

        #region okButton_Click
        private void okButton_Click(object sender, EventArgs e) 
		{
		    editor.Document.Language.IsUpdating = true;

            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ",";
			// Copy the styles over
			for (int i = 0; i < languages.Count; i++) 
			{
				foreach (HighlightingStyle style in highlightingStyles[i]) 
				{
					languages[i].HighlightingStyles.Add(style);

                    RegHelpers.SaveRegistryString(RegMain, string.Format("{0}_{1}_bgColor", languages[i].Key, style.Key), style.BackColor.ToArgb().ToString());
                    RegHelpers.SaveRegistryString(RegMain, string.Format("{0}_{1}_fColor", languages[i].Key, style.Key), style.ForeColor.ToArgb().ToString());
                    RegHelpers.SaveRegistryString(RegMain, string.Format("{0}_{1}_isItalic", languages[i].Key, style.Key), style.Italic.ToString());
                    RegHelpers.SaveRegistryString(RegMain, string.Format("{0}_{1}_isBold", languages[i].Key, style.Key), style.Bold.ToString());
                    RegHelpers.SaveRegistryString(RegMain, string.Format("{0}_{1}_underLine", languages[i].Key, style.Key), style.UnderlineStyle.ToString());
				}

			    RegHelpers.SaveRegistryString(RegMain, string.Format("{0}_fontName", languages[i].Key), fonts[i].Name);
                RegHelpers.SaveRegistryString(RegMain, string.Format("{0}_fontSize", languages[i].Key), fonts[i].Size.ToString(nfi));
			}

		    editor.Document.Language.IsUpdating = false;
            editor.Font = fonts[languageDropDownList.SelectedIndex];
        }
        #endregion
		
        public void LoadStyles()
        {
            editor.Document.Language.IsUpdating = true;
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ",";
			// Copy the styles over
            string str = string.Empty; int value = 0; DefaultableBoolean def = DefaultableBoolean.False;
            HighlightingStyleLineStyle under = HighlightingStyleLineStyle.None;

            for (int i = 0; i < languages.Count; i++)
            {
                foreach (HighlightingStyle style in highlightingStyles[i])
                {
                    RegHelpers.ReadRegistryString(RegMain, string.Format("{0}_{1}_bgColor", languages[i].Key, style.Key), ref str, string.Empty);
                    if (!string.IsNullOrWhiteSpace(str) && int.TryParse(str, out value))
                    {
                        style.BackColor = System.Drawing.Color.FromArgb(value);
                    }

                    RegHelpers.ReadRegistryString(RegMain, string.Format("{0}_{1}_fColor", languages[i].Key, style.Key), ref str, string.Empty);
                    if (!string.IsNullOrWhiteSpace(str) && int.TryParse(str, out value))
                    {
                        style.ForeColor = System.Drawing.Color.FromArgb(value);
                    }

                    RegHelpers.ReadRegistryString(RegMain, string.Format("{0}_{1}_isItalic", languages[i].Key, style.Key), ref str, string.Empty);
                    if (!string.IsNullOrWhiteSpace(str) && Enum.TryParse<DefaultableBoolean>(str, out def))
                    {
                        style.Italic = def; 
                    }

                    RegHelpers.ReadRegistryString(RegMain, string.Format("{0}_{1}_isBold", languages[i].Key, style.Key), ref str, string.Empty);
                    if (!string.IsNullOrWhiteSpace(str) && Enum.TryParse<DefaultableBoolean>(str, out def))
                    {
                        style.Bold = def;
                    }

                    RegHelpers.ReadRegistryString(RegMain, string.Format("{0}_{1}_underLine", languages[i].Key, style.Key), ref str, string.Empty);
                    if (!string.IsNullOrWhiteSpace(str) && Enum.TryParse<HighlightingStyleLineStyle>(str, out under))
                    {
                        style.UnderlineStyle = under;
                    }

                    languages[i].HighlightingStyles.Add(style);
                }
				string fontName = "Courier New";
                float fontSize = 9.75F;

                RegHelpers.ReadRegistryString(RegMain, string.Format("{0}_fontName", languages[i].Key), ref fontName, fontName);
                RegHelpers.ReadRegistryString(RegMain, string.Format("{0}_fontSize", languages[i].Key), ref str, "9,75");
                float size = 0;
                if (!string.IsNullOrWhiteSpace(str) && float.TryParse(str, NumberStyles.Number, nfi, out size))
                {
                    fontSize = size;
                }

                fonts[i] = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			}
		    
            editor.Document.Language.IsUpdating = false;
            editor.Font = fonts[languageDropDownList.SelectedIndex];
        }

		#region styleListBox_SelectedIndexChanged
		private void styleListBox_SelectedIndexChanged(object sender, EventArgs e) {
			UpdateHighlightingStyle();
		}
		#endregion
		#endregion

		#region Private Methods
		#region LoadLanguage
		private void LoadLanguage(int index) {
			selectedHighlightingStyle = null;
			styleListBox.Items.Clear();
			foreach (HighlightingStyle highlightingStyle in highlightingStyles[index]) {
				styleListBox.Items.Add(highlightingStyle);
			}

			// Select the first value
			styleListBox.SelectedIndex = 0;

			// Set the sample text font for the language
			sampleLabel.Font = fonts[index];
			
			// Select the font
			// (selecting the face rebuilds fonts[index] with the size shown, so the language's own font is read first)
			Font font = fonts[index];
			defaultFontFaceComboBox.SelectedIndex = defaultFontFaceComboBox.FindStringExact(font.Name);
			defaultFontSizeComboBox.SelectedIndex = defaultFontSizeComboBox.FindStringExact(Math.Round(font.SizeInPoints).ToString());
		}
		#endregion

		#region UpdateHighlightingStyle
		private void UpdateHighlightingStyle() {
			if (ignoreUpdateRequest) return;

			// Save the current properties (if there is one selected) the
			// style properties
			if (selectedHighlightingStyle != null) {
			    selectedHighlightingStyle.ForeColor = foreColorButton.Color;
			    selectedHighlightingStyle.BackColor = backColorButton.Color;
			    selectedHighlightingStyle.Bold = boldCheckBox.Checked ? DefaultableBoolean.True : DefaultableBoolean.False;
			    selectedHighlightingStyle.Italic = italicCheckBox.Checked ? DefaultableBoolean.True : DefaultableBoolean.False;
				selectedHighlightingStyle.UnderlineStyle = underlineCheckBox.Checked ? HighlightingStyleLineStyle.Solid : HighlightingStyleLineStyle.None;
			}

			// This isn't necessary when nothing is selected
			if (styleListBox.SelectedIndex == -1) return;

			// Populate the fields for the selected item
			ignoreUpdateRequest = true;
			selectedHighlightingStyle = (HighlightingStyle)styleListBox.SelectedItem;
		    foreColorButton.Color = selectedHighlightingStyle.ForeColor;
		    backColorButton.Color = selectedHighlightingStyle.BackColor;
		    boldCheckBox.Checked = (selectedHighlightingStyle.Bold == DefaultableBoolean.True);
		    italicCheckBox.Checked = (selectedHighlightingStyle.Italic == DefaultableBoolean.True);
		    underlineCheckBox.Checked = (selectedHighlightingStyle.UnderlineStyle == HighlightingStyleLineStyle.Solid);
            sampleLabel.HighlightingStyle = selectedHighlightingStyle;
			ignoreUpdateRequest = false;
		}
		#endregion
		#endregion
	}
}
