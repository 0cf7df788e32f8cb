/*
 * Shows one holiday in a top-most window owned by the main form, with the holiday's date as the
 * group caption and its message as the label. The holiday and reminder buttons each call the
 * matching method on the owner, then close this window; OK just closes it. Any close runs the
 * Closed handler, which moves the holiday from Show to Close.
 */
namespace Reminder {
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;

	/// <summary>Summary description for holidayShow.</summary>
	public class ShowHolidayForm : Form, global::@bool.ILanguageWindow, IReminderForm {
		private Button holidayButton;
		private Button reminderButton;
		private Button okButton;
		private GroupBox dateGroup;
		private Label holidayLabel;
		private global::Manager.Abstract.Task.Date.Holiday holidayEvent;
		private System.ComponentModel.Container components = null;

		#region Form methods
		/// <summary>
		/// The owner must be a MainForm, because the holiday and reminder handlers cast it to one.
		/// UpdateDisplay needs the controls that InitializeComponent creates, and the icon set last
		/// replaces the one loaded from resources.
		/// </summary>
		public ShowHolidayForm(Form owner, global::Manager.Abstract.Task.Date.Holiday holiday) {
			this.holidayEvent = holiday;
			this.InitializeComponent();
			WindowHelper.PrepareForm(this);
			base.TopMost = true;
			base.Owner = owner;
			this.UpdateDisplay();
			base.Icon = new Icon(Assembly.GetExecutingAssembly().
			    GetManifestResourceStream(typeof(global::@bool.@bool).Namespace +
				".Icons.holidays.ico"));
		}
		protected override void Dispose(bool disposing) {
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}
		#endregion Form methods

		#region Initialization
		private void InitializeComponent() {
			System.Resources.ResourceManager resources 
				= new System.Resources.ResourceManager(typeof(ShowHolidayForm));
			this.holidayButton = new Button();
			this.reminderButton = new Button();
			this.okButton = new Button();
			this.dateGroup = new GroupBox();
			this.holidayLabel = new Label();
			this.dateGroup.SuspendLayout();
			this.SuspendLayout();
			// holidayButton
			this.holidayButton.AccessibleDescription = 
				resources.GetString("holidayButton.AccessibleDescription");
			this.holidayButton.AccessibleName = 
				resources.GetString("holidayButton.AccessibleName");
			this.holidayButton.Anchor = ( (AnchorStyles)( 
				resources.GetObject("holidayButton.Anchor") ) );
			this.holidayButton.BackgroundImage = 
				( (Image)( resources.GetObject("holidayButton.BackgroundImage") ) );
			this.holidayButton.Dock = ( (DockStyle)( resources.GetObject("holidayButton.Dock") ) );
			this.holidayButton.Enabled = ( (bool)( resources.GetObject("holidayButton.Enabled") ) );
			this.holidayButton.FlatStyle = ( (FlatStyle)( 
				resources.GetObject("holidayButton.FlatStyle") ) );
			this.holidayButton.Font = ( (Font)( resources.GetObject("holidayButton.Font") ) );
			this.holidayButton.Image = ( (Image)( resources.GetObject("holidayButton.Image") ) );
			this.holidayButton.ImageAlign = ( (ContentAlignment)( 
				resources.GetObject("holidayButton.ImageAlign") ) );
			this.holidayButton.ImageIndex = 
				( (int)( resources.GetObject("holidayButton.ImageIndex") ) );
			this.holidayButton.ImeMode = ( (ImeMode)( 
				resources.GetObject("holidayButton.ImeMode") ) );
			this.holidayButton.Location = ( (Point)( resources.GetObject("holidayButton.Location") ) );
			this.holidayButton.Name = "holidayButton";
			this.holidayButton.RightToLeft = ( (RightToLeft)( 
				resources.GetObject("holidayButton.RightToLeft") ) );
			this.holidayButton.Size = ( (Size)( resources.GetObject("holidayButton.Size") ) );
			this.holidayButton.TabIndex = ( (int)( 
				resources.GetObject("holidayButton.TabIndex") ) );
			this.holidayButton.Text = resources.GetString("holidayButton.Text");
			this.holidayButton.TextAlign = ( (ContentAlignment)( 
				resources.GetObject("holidayButton.TextAlign") ) );
			this.holidayButton.Visible = ( (bool)( 
				resources.GetObject("holidayButton.Visible") ) );
			this.holidayButton.Click += new System.EventHandler(this.HolidayButtonClick);
			// reminderButton
			this.reminderButton.AccessibleDescription = 
				resources.GetString("reminderButton.AccessibleDescription");
			this.reminderButton.AccessibleName = 
				resources.GetString("reminderButton.AccessibleName");
			this.reminderButton.Anchor = ( (AnchorStyles)( 
				resources.GetObject("reminderButton.Anchor") ) );
			this.reminderButton.BackgroundImage = 
				( (Image)( resources.GetObject("reminderButton.BackgroundImage") ) );
			this.reminderButton.DialogResult = DialogResult.Cancel;
			this.reminderButton.Dock = ( (DockStyle)( 
				resources.GetObject("reminderButton.Dock") ) );
			this.reminderButton.Enabled = ( (bool)( 
				resources.GetObject("reminderButton.Enabled") ) );
			this.reminderButton.FlatStyle = ( (FlatStyle)( 
				resources.GetObject("reminderButton.FlatStyle") ) );
			this.reminderButton.Font = ( (Font)( 
				resources.GetObject("reminderButton.Font") ) );
			this.reminderButton.Image = ( (Image)( resources.GetObject("reminderButton.Image") ) );
			this.reminderButton.ImageAlign = ( (ContentAlignment)( 
				resources.GetObject("reminderButton.ImageAlign") ) );
			this.reminderButton.ImageIndex = 
				( (int)( resources.GetObject("reminderButton.ImageIndex") ) );
			this.reminderButton.ImeMode = ( (ImeMode)( 
				resources.GetObject("reminderButton.ImeMode") ) );
			this.reminderButton.Location = ( (Point)( 
				resources.GetObject("reminderButton.Location") ) );
			this.reminderButton.Name = "reminderButton";
			this.reminderButton.RightToLeft = ( (RightToLeft)( 
				resources.GetObject("reminderButton.RightToLeft") ) );
			this.reminderButton.Size = ( (Size)( 
				resources.GetObject("reminderButton.Size") ) );
			this.reminderButton.TabIndex = ( (int)( 
				resources.GetObject("reminderButton.TabIndex") ) );
			this.reminderButton.Text = resources.GetString("reminderButton.Text");
			this.reminderButton.TextAlign = ( (ContentAlignment)( 
				resources.GetObject("reminderButton.TextAlign") ) );
			this.reminderButton.Visible = ( (bool)( 
				resources.GetObject("reminderButton.Visible") ) );
			this.reminderButton.Click += new System.EventHandler(this.ReminderButtonClick);
			// okButton
			this.okButton.AccessibleDescription = 
				resources.GetString("okForm.AccessibleDescription");
			this.okButton.AccessibleName = 
				resources.GetString("okForm.AccessibleName");
			this.okButton.Anchor = ( (AnchorStyles)( 
				resources.GetObject("okForm.Anchor") ) );
			this.okButton.BackgroundImage = 
				( (Image)( resources.GetObject("okForm.BackgroundImage") ) );
			this.okButton.DialogResult = DialogResult.Yes;
			this.okButton.Dock = ( (DockStyle)( resources.GetObject("okForm.Dock") ) );
			this.okButton.Enabled = ( (bool)( resources.GetObject("okForm.Enabled") ) );
			this.okButton.FlatStyle = ( (FlatStyle)( 
				resources.GetObject("okForm.FlatStyle") ) );
			this.okButton.Font = ( (Font)( resources.GetObject("okForm.Font") ) );
			this.okButton.Image = ( (Image)( resources.GetObject("okForm.Image") ) );
			this.okButton.ImageAlign = ( (ContentAlignment)( 
				resources.GetObject("okForm.ImageAlign") ) );
			this.okButton.ImageIndex = 
				( (int)( resources.GetObject("okForm.ImageIndex") ) );
			this.okButton.ImeMode = ( (ImeMode)( 
				resources.GetObject("okForm.ImeMode") ) );
			this.okButton.Location = ( (Point)( resources.GetObject("okForm.Location") ) );
			this.okButton.Name = "okForm";
			this.okButton.RightToLeft = ( (RightToLeft)( 
				resources.GetObject("okForm.RightToLeft") ) );
			this.okButton.Size = ( (Size)( resources.GetObject("okForm.Size") ) );
			this.okButton.TabIndex = ( (int)( 
				resources.GetObject("okForm.TabIndex") ) );
			this.okButton.Text = resources.GetString("okForm.Text");
			this.okButton.TextAlign = ( (ContentAlignment)( 
				resources.GetObject("okForm.TextAlign") ) );
			this.okButton.Visible = ( (bool)( 
				resources.GetObject("okForm.Visible") ) );
			this.okButton.Click += new System.EventHandler(this.OkButtonClick);
			// dateGroup
			this.dateGroup.AccessibleDescription = 
				resources.GetString("dateGroup.AccessibleDescription");
			this.dateGroup.AccessibleName = 
				resources.GetString("dateGroup.AccessibleName");
			this.dateGroup.Anchor = ( (AnchorStyles)( 
				resources.GetObject("dateGroup.Anchor") ) );
			this.dateGroup.BackgroundImage = ( (Image)( 
				resources.GetObject("dateGroup.BackgroundImage") ) );
			this.dateGroup.Controls.Add(this.holidayLabel);
			this.dateGroup.Dock = ( (DockStyle)( 
				resources.GetObject("dateGroup.Dock") ) );
			this.dateGroup.Enabled = ( (bool)( 
				resources.GetObject("dateGroup.Enabled") ) );
			this.dateGroup.Font = ( (Font)( resources.GetObject("dateGroup.Font") ) );
			this.dateGroup.ImeMode = ( (ImeMode)( 
				resources.GetObject("dateGroup.ImeMode") ) );
			this.dateGroup.Location = ( (Point)( 
				resources.GetObject("dateGroup.Location") ) );
			this.dateGroup.Name = "dateGroup";
			this.dateGroup.RightToLeft = ( (RightToLeft)( 
				resources.GetObject("dateGroup.RightToLeft") ) );
			this.dateGroup.Size = ( (Size)( resources.GetObject("dateGroup.Size") ) );
			this.dateGroup.TabIndex = ( (int)( 
				resources.GetObject("dateGroup.TabIndex") ) );
			this.dateGroup.TabStop = false;
			this.dateGroup.Text = resources.GetString("dateGroup.Text");
			this.dateGroup.Visible = ( (bool)( 
				resources.GetObject("dateGroup.Visible") ) );
			// holidayLabel
			this.holidayLabel.AccessibleDescription = 
				resources.GetString("holidayLabel.AccessibleDescription");
			this.holidayLabel.AccessibleName = 
				resources.GetString("holidayLabel.AccessibleName");
			this.holidayLabel.Anchor = ( (AnchorStyles)( 
				resources.GetObject("holidayLabel.Anchor") ) );
			this.holidayLabel.AutoSize = ( (bool)( 
				resources.GetObject("holidayLabel.AutoSize") ) );
			this.holidayLabel.Dock = ( (DockStyle)( 
				resources.GetObject("holidayLabel.Dock") ) );
			this.holidayLabel.Enabled = ( (bool)( 
				resources.GetObject("holidayLabel.Enabled") ) );
			this.holidayLabel.Font = ( (Font)( resources.GetObject("holidayLabel.Font") ) );
			this.holidayLabel.ForeColor = SystemColors.Highlight;
			this.holidayLabel.Image = ( (Image)( resources.GetObject("holidayLabel.Image") ) );
			this.holidayLabel.ImageAlign = ( (ContentAlignment)( 
				resources.GetObject( "holidayLabel.ImageAlign") ) );
			this.holidayLabel.ImageIndex = 
				( (int)( resources.GetObject("holidayLabel.ImageIndex") ) );
			this.holidayLabel.ImeMode = ( (ImeMode)( 
				resources.GetObject("holidayLabel.ImeMode") ) );
			this.holidayLabel.Location = ( (Point)( 
				resources.GetObject("holidayLabel.Location") ) );
			this.holidayLabel.Name = "holidayLabel";
			this.holidayLabel.RightToLeft = ( (RightToLeft)( 
				resources.GetObject("holidayLabel.RightToLeft") ) );
			this.holidayLabel.Size = ( (Size)( resources.GetObject("holidayLabel.Size") ) );
			this.holidayLabel.TabIndex = ( (int)( 
				resources.GetObject("holidayLabel.TabIndex") ) );
			this.holidayLabel.Text = resources.GetString("holidayLabel.Text");
			this.holidayLabel.TextAlign = ( (ContentAlignment)( 
				resources.GetObject("holidayLabel.TextAlign") ) );
			this.holidayLabel.Visible = ( (bool)( 
				resources.GetObject("holidayLabel.Visible") ) );
			// ShowHolidayForm
			this.AccessibleDescription = 
				resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = 
				( (Size)( resources.GetObject("$this.AutoScaleBaseSize") ) );
			this.AutoScroll = ( (bool)( 
				resources.GetObject("$this.AutoScroll") ) );
			this.AutoScrollMargin = ( (Size)( 
				resources.GetObject("$this.AutoScrollMargin") ) );
			this.AutoScrollMinSize = ( (Size)( 
				resources.GetObject("$this.AutoScrollMinSize") ) );
			this.BackgroundImage = ( (Image)( 
				resources.GetObject("$this.BackgroundImage") ) );
			this.ClientSize = ( (Size)( 
				resources.GetObject("$this.ClientSize") ) );
			this.Controls.Add(this.dateGroup);
			this.Controls.Add(this.holidayButton);
			this.Controls.Add(this.reminderButton);
			this.Controls.Add(this.okButton);
			this.Enabled = ( (bool)( resources.GetObject("$this.Enabled") ) );
			this.Font = ( (Font)( resources.GetObject("$this.Font") ) );
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ( (Icon)( resources.GetObject("$this.Icon") ) );
			this.ImeMode = ( (ImeMode)( 
				resources.GetObject("$this.ImeMode") ) );
			this.Location = ( (Point)( resources.GetObject("$this.Location") ) );
			this.MaximizeBox = false;
			this.MaximumSize = ( (Size)( 
				resources.GetObject("$this.MaximumSize") ) );
			this.MinimumSize = ( (Size)( 
				resources.GetObject("$this.MinimumSize") ) );
			this.Name = "ShowHolidayForm";
			this.RightToLeft = ( (RightToLeft)( 
				resources.GetObject("$this.RightToLeft") ) );
			this.StartPosition = ( (FormStartPosition)( 
				resources.GetObject("$this.StartPosition") ) );
			this.Text = resources.GetString("$this.Text");
			this.HelpRequested += new HelpEventHandler(this.ShowHolidayFormHelpRequested);
			this.Closed += new System.EventHandler(this.ShowHolidayFormClosed);
			this.dateGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Initialization

		#region Implementation
		/// <summary>
		/// The format gives the full month name, a two-digit day and a four-digit year, so day 5
		/// shows as "05".
		/// </summary>
		protected void UpdateDisplay() {
			this.dateGroup.Text 
				= ((global::Manager.Abstract.Task.Base)this.holidayEvent).Date.Date.ToString("MMMM dd, yyyy");
			this.holidayLabel.Text = ((global::Manager.Abstract.Task.Base)this.holidayEvent).Message;
		}
		public void ChangeLanguage(object sender, object e) {
			Globalization.Relabel(this);
		}
		private void HolidayButtonClick(object sender, EventArgs e) {
			((MainForm)this.Owner).showHolidays(this.Owner, EventArgs.Empty);
			this.OkButtonClick(this, EventArgs.Empty);
		}
		private void ReminderButtonClick(object sender, EventArgs e) {
			((MainForm)this.Owner).showReminder(this.Owner, EventArgs.Empty);
			this.OkButtonClick(this, EventArgs.Empty);
		}
		private void OkButtonClick(object sender, EventArgs e) {
			Close();
		}
		private void ShowHolidayFormClosed(object sender, EventArgs e) {
			// A holiday in any other state is left unchanged.
			if (((global::Manager.Abstract.Task.Base)this.holidayEvent).State == global::Manager.Abstract.Task.TaskState.Show) {
				((global::Manager.Abstract.Task.Base)this.holidayEvent).State = global::Manager.Abstract.Task.TaskState.Close;
			}
		}
		private void ShowHolidayFormHelpRequested(object sender, HelpEventArgs e) {
			WindowHelper.ShowHelp(this, "Holidays");
		}
		#endregion Implementation
	}
}
