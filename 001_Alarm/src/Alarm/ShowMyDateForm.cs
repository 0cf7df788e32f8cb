/*
 * Shows one reminder event in a topmost dialog with its date, today's date, its message and its
 * notes, and updates the event's state when the dialog is dismissed. The constructor stores the
 * event, builds the controls, then fills them through ShowValues. OK closes the dialog, and an
 * event in Show state moves to Close. The postpone button lowers NotifyBefore by one, reactivates
 * the event, then follows the OK path.
 */
using System;
using Alarm.Contracts;
using HelpViewer = global::Reminder.WindowHelper;
using ReminderEvent = Manager.Abstract.Task.MyDateTime;
using RecurringDate = Manager.Abstract.Task.Date.DateSet;
using EventState = Manager.Abstract.Task.TaskState;
using FormHelper = global::Reminder.WindowHelper;
using Alarm.Windows;

namespace Alarm
{
    public class ShowMyDateForm : System.Windows.Forms.Form, IHelpProvider, IReminderWindow
    {
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label taskDate;
        private System.Windows.Forms.Label notifyLabel;
        private System.Windows.Forms.Button notifyTomorrowButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label eventLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label currentDate;

        /// <summary>
        /// The event on display: ShowValues reads it, and the click and close handlers change its
        /// State and NotifyBefore.
        /// </summary>
        private ReminderEvent m_rEvent;

        /// Required designer variable.

        private System.ComponentModel.Container components = null;

        public ShowMyDateForm(System.Windows.Forms.Form owner, ReminderEvent reminder)
        {
            // Must be set before ShowValues runs, because every displayed value is read from this
            // field.
            m_rEvent = reminder;
            // Required for Win Form Designer support
            InitializeComponent();
            FormHelper.PrepareForm(this);
            this.TopMost = true;
            base.Owner = owner;
            ShowValues();
        }

        // Clean up any resources being used.

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources =
                new System.Resources.ResourceManager(typeof(ShowMyDateForm));
            this.currentDate = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.taskDate = new System.Windows.Forms.Label();
            this.notifyLabel = new System.Windows.Forms.Label();
            this.notifyTomorrowButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.eventLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            //
            // currentDate
            //
            this.currentDate.AccessibleDescription =
                resources.GetString("currentDate.AccessibleDescription");
            this.currentDate.AccessibleName =
                resources.GetString("currentDate.AccessibleName");
            this.currentDate.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("currentDate.Anchor");
            this.currentDate.AutoSize = (bool)resources.GetObject("currentDate.AutoSize");
            this.currentDate.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("currentDate.Dock");
            this.currentDate.Enabled = (bool)resources.GetObject("currentDate.Enabled");
            this.currentDate.Font = (System.Drawing.Font)resources.GetObject("currentDate.Font");
            this.currentDate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.currentDate.Image = (System.Drawing.Image)resources.GetObject("currentDate.Image");
            this.currentDate.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("currentDate.ImageAlign");
            this.currentDate.ImageIndex = (int)resources.GetObject("currentDate.ImageIndex");
            this.currentDate.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("currentDate.ImeMode");
            this.currentDate.Location = (System.Drawing.Point)resources.GetObject("currentDate.Location");
            this.currentDate.Name = "currentDate";
            this.currentDate.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("currentDate.RightToLeft");
            this.currentDate.Size = (System.Drawing.Size)resources.GetObject("currentDate.Size");
            this.currentDate.TabIndex = (int)resources.GetObject("currentDate.TabIndex");
            this.currentDate.Text = resources.GetString("currentDate.Text");
            this.currentDate.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("currentDate.TextAlign");
            this.currentDate.Visible = (bool)resources.GetObject("currentDate.Visible");
            //
            // label4
            //
            this.label4.AccessibleDescription =
                resources.GetString("label4.AccessibleDescription");
            this.label4.AccessibleName =
                resources.GetString("label4.AccessibleName");
            this.label4.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("label4.Anchor");
            this.label4.AutoSize = (bool)resources.GetObject("label4.AutoSize");
            this.label4.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("label4.Dock");
            this.label4.Enabled = (bool)resources.GetObject("label4.Enabled");
            this.label4.Font = (System.Drawing.Font)resources.GetObject("label4.Font");
            this.label4.ForeColor = System.Drawing.Color.DarkBlue;
            this.label4.Image = (System.Drawing.Image)resources.GetObject("label4.Image");
            this.label4.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("label4.ImageAlign");
            this.label4.ImageIndex = (int)resources.GetObject("label4.ImageIndex");
            this.label4.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("label4.ImeMode");
            this.label4.Location = (System.Drawing.Point)resources.GetObject("label4.Location");
            this.label4.Name = "label4";
            this.label4.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("label4.RightToLeft");
            this.label4.Size = (System.Drawing.Size)resources.GetObject("label4.Size");
            this.label4.TabIndex = (int)resources.GetObject("label4.TabIndex");
            this.label4.Text = resources.GetString("label4.Text");
            this.label4.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("label4.TextAlign");
            this.label4.Visible = (bool)resources.GetObject("label4.Visible");
            //
            // taskDate
            //
            this.taskDate.AccessibleDescription =
                resources.GetString("taskDate.AccessibleDescription");
            this.taskDate.AccessibleName =
                resources.GetString("taskDate.AccessibleName");
            this.taskDate.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("taskDate.Anchor");
            this.taskDate.AutoSize = (bool)resources.GetObject("taskDate.AutoSize");
            this.taskDate.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("taskDate.Dock");
            this.taskDate.Enabled = (bool)resources.GetObject("taskDate.Enabled");
            this.taskDate.Font = (System.Drawing.Font)resources.GetObject("taskDate.Font");
            this.taskDate.Image = (System.Drawing.Image)resources.GetObject("taskDate.Image");
            this.taskDate.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("taskDate.ImageAlign");
            this.taskDate.ImageIndex = (int)resources.GetObject("taskDate.ImageIndex");
            this.taskDate.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("taskDate.ImeMode");
            this.taskDate.Location = (System.Drawing.Point)resources.GetObject("taskDate.Location");
            this.taskDate.Name = "taskDate";
            this.taskDate.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("taskDate.RightToLeft");
            this.taskDate.Size = (System.Drawing.Size)resources.GetObject("taskDate.Size");
            this.taskDate.TabIndex = (int)resources.GetObject("taskDate.TabIndex");
            this.taskDate.Text = resources.GetString("taskDate.Text");
            this.taskDate.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("taskDate.TextAlign");
            this.taskDate.Visible = (bool)resources.GetObject("taskDate.Visible");
            //
            // notifyLabel
            //
            this.notifyLabel.AccessibleDescription =
                resources.GetString("notifyLabel.AccessibleDescription");
            this.notifyLabel.AccessibleName =
                resources.GetString("notifyLabel.AccessibleName");
            this.notifyLabel.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("notifyLabel.Anchor");
            this.notifyLabel.AutoSize = (bool)resources.GetObject("notifyLabel.AutoSize");
            this.notifyLabel.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("notifyLabel.Dock");
            this.notifyLabel.Enabled = (bool)resources.GetObject("notifyLabel.Enabled");
            this.notifyLabel.Font = (System.Drawing.Font)resources.GetObject("notifyLabel.Font");
            this.notifyLabel.Image = (System.Drawing.Image)resources.GetObject("notifyLabel.Image");
            this.notifyLabel.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("notifyLabel.ImageAlign");
            this.notifyLabel.ImageIndex = (int)resources.GetObject("notifyLabel.ImageIndex");
            this.notifyLabel.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("notifyLabel.ImeMode");
            this.notifyLabel.Location = (System.Drawing.Point)resources.GetObject("notifyLabel.Location");
            this.notifyLabel.Name = "notifyLabel";
            this.notifyLabel.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("notifyLabel.RightToLeft");
            this.notifyLabel.Size = (System.Drawing.Size)resources.GetObject("notifyLabel.Size");
            this.notifyLabel.TabIndex = (int)resources.GetObject("notifyLabel.TabIndex");
            this.notifyLabel.Text = resources.GetString("notifyLabel.Text");
            this.notifyLabel.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("notifyLabel.TextAlign");
            this.notifyLabel.Visible = (bool)resources.GetObject("notifyLabel.Visible");
            //
            // notifyTomorrowButton
            //
            this.notifyTomorrowButton.AccessibleDescription =
                resources.GetString("notifyTomorrowButton.AccessibleDescription");
            this.notifyTomorrowButton.AccessibleName =
                resources.GetString("notifyTomorrowButton.AccessibleName");
            this.notifyTomorrowButton.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("notifyTomorrowButton.Anchor");
            this.notifyTomorrowButton.BackgroundImage = (System.Drawing.Image)resources.GetObject("notifyTomorrowButton.BackgroundImage");
            this.notifyTomorrowButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.notifyTomorrowButton.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("notifyTomorrowButton.Dock");
            this.notifyTomorrowButton.Enabled = (bool)resources.GetObject("notifyTomorrowButton.Enabled");
            this.notifyTomorrowButton.FlatStyle = (System.Windows.Forms.FlatStyle)resources.GetObject("notifyTomorrowButton.FlatStyle");
            this.notifyTomorrowButton.Font = (System.Drawing.Font)resources.GetObject("notifyTomorrowButton.Font");
            this.notifyTomorrowButton.Image = (System.Drawing.Image)resources.GetObject("notifyTomorrowButton.Image");
            this.notifyTomorrowButton.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("notifyTomorrowButton.ImageAlign");
            this.notifyTomorrowButton.ImageIndex = (int)resources.GetObject("notifyTomorrowButton.ImageIndex");
            this.notifyTomorrowButton.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("notifyTomorrowButton.ImeMode");
            this.notifyTomorrowButton.Location = (System.Drawing.Point)resources.GetObject("notifyTomorrowButton.Location");
            this.notifyTomorrowButton.Name = "notifyTomorrowButton";
            this.notifyTomorrowButton.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("notifyTomorrowButton.RightToLeft");
            this.notifyTomorrowButton.Size = (System.Drawing.Size)resources.GetObject("notifyTomorrowButton.Size");
            this.notifyTomorrowButton.TabIndex = (int)resources.GetObject("notifyTomorrowButton.TabIndex");
            this.notifyTomorrowButton.Text = resources.GetString("notifyTomorrowButton.Text");
            this.notifyTomorrowButton.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("notifyTomorrowButton.TextAlign");
            this.notifyTomorrowButton.Visible = (bool)resources.GetObject("notifyTomorrowButton.Visible");
            this.notifyTomorrowButton.Click += new System.EventHandler(this.notifyTomorrowButton_Click);
            //
            // okButton
            //
            this.okButton.AccessibleDescription =
                resources.GetString("okButton.AccessibleDescription");
            this.okButton.AccessibleName =
                resources.GetString("okButton.AccessibleName");
            this.okButton.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("okButton.Anchor");
            this.okButton.BackgroundImage = (System.Drawing.Image)resources.GetObject("okButton.BackgroundImage");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.okButton.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("okButton.Dock");
            this.okButton.Enabled = (bool)resources.GetObject("okButton.Enabled");
            this.okButton.FlatStyle = (System.Windows.Forms.FlatStyle)resources.GetObject("okButton.FlatStyle");
            this.okButton.Font = (System.Drawing.Font)resources.GetObject("okButton.Font");
            this.okButton.Image = (System.Drawing.Image)resources.GetObject("okButton.Image");
            this.okButton.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("okButton.ImageAlign");
            this.okButton.ImageIndex = (int)resources.GetObject("okButton.ImageIndex");
            this.okButton.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("okButton.ImeMode");
            this.okButton.Location = (System.Drawing.Point)resources.GetObject("okButton.Location");
            this.okButton.Name = "okButton";
            this.okButton.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("okButton.RightToLeft");
            this.okButton.Size = (System.Drawing.Size)resources.GetObject("okButton.Size");
            this.okButton.TabIndex = (int)resources.GetObject("okButton.TabIndex");
            this.okButton.Text = resources.GetString("okButton.Text");
            this.okButton.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("okButton.TextAlign");
            this.okButton.Visible = (bool)resources.GetObject("okButton.Visible");
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            //
            // eventLabel
            //
            this.eventLabel.AccessibleDescription =
                resources.GetString("eventLabel.AccessibleDescription");
            this.eventLabel.AccessibleName =
                resources.GetString("eventLabel.AccessibleName");
            this.eventLabel.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("eventLabel.Anchor");
            this.eventLabel.AutoSize = (bool)resources.GetObject("eventLabel.AutoSize");
            this.eventLabel.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("eventLabel.Dock");
            this.eventLabel.Enabled = (bool)resources.GetObject("eventLabel.Enabled");
            this.eventLabel.Font = (System.Drawing.Font)resources.GetObject("eventLabel.Font");
            this.eventLabel.Image = (System.Drawing.Image)resources.GetObject("eventLabel.Image");
            this.eventLabel.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("eventLabel.ImageAlign");
            this.eventLabel.ImageIndex = (int)resources.GetObject("eventLabel.ImageIndex");
            this.eventLabel.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("eventLabel.ImeMode");
            this.eventLabel.Location = (System.Drawing.Point)resources.GetObject("eventLabel.Location");
            this.eventLabel.Name = "eventLabel";
            this.eventLabel.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("eventLabel.RightToLeft");
            this.eventLabel.Size = (System.Drawing.Size)resources.GetObject("eventLabel.Size");
            this.eventLabel.TabIndex = (int)resources.GetObject("eventLabel.TabIndex");
            this.eventLabel.Text = resources.GetString("eventLabel.Text");
            this.eventLabel.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("eventLabel.TextAlign");
            this.eventLabel.Visible = (bool)resources.GetObject("eventLabel.Visible");
            //
            // pictureBox1
            //
            this.pictureBox1.AccessibleDescription =
                resources.GetString("pictureBox1.AccessibleDescription");
            this.pictureBox1.AccessibleName =
                resources.GetString("pictureBox1.AccessibleName");
            this.pictureBox1.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("pictureBox1.Anchor");
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Highlight;
            this.pictureBox1.BackgroundImage = (System.Drawing.Image)resources.GetObject("pictureBox1.BackgroundImage");
            this.pictureBox1.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("pictureBox1.Dock");
            this.pictureBox1.Enabled = (bool)resources.GetObject("pictureBox1.Enabled");
            this.pictureBox1.Font = (System.Drawing.Font)resources.GetObject("pictureBox1.Font");
            this.pictureBox1.Image = (System.Drawing.Image)resources.GetObject("pictureBox1.Image");
            this.pictureBox1.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("pictureBox1.ImeMode");
            this.pictureBox1.Location = (System.Drawing.Point)resources.GetObject("pictureBox1.Location");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("pictureBox1.RightToLeft");
            this.pictureBox1.Size = (System.Drawing.Size)resources.GetObject("pictureBox1.Size");
            this.pictureBox1.SizeMode = (System.Windows.Forms.PictureBoxSizeMode)resources.GetObject("pictureBox1.SizeMode");
            this.pictureBox1.TabIndex = (int)resources.GetObject("pictureBox1.TabIndex");
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Text = resources.GetString("pictureBox1.Text");
            this.pictureBox1.Visible = (bool)resources.GetObject("pictureBox1.Visible");
            //
            // ShowMyDateForm
            //
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = (System.Drawing.Size)resources.GetObject("$this.AutoScaleBaseSize");
            this.AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
            this.AutoScrollMargin = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMargin");
            this.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMinSize");
            this.BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
            this.ClientSize = (System.Drawing.Size)resources.GetObject("$this.ClientSize");
            this.Controls.Add(this.currentDate);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.taskDate);
            this.Controls.Add(this.notifyLabel);
            this.Controls.Add(this.notifyTomorrowButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.eventLabel);
            this.Controls.Add(this.pictureBox1);
            this.Enabled = (bool)resources.GetObject("$this.Enabled");
            this.Font = (System.Drawing.Font)resources.GetObject("$this.Font");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("$this.ImeMode");
            this.Location = (System.Drawing.Point)resources.GetObject("$this.Location");
            this.MaximizeBox = false;
            this.MaximumSize = (System.Drawing.Size)resources.GetObject("$this.MaximumSize");
            this.MinimumSize = (System.Drawing.Size)resources.GetObject("$this.MinimumSize");
            this.Name = "ShowMyDateForm";
            this.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("$this.RightToLeft");
            this.StartPosition = (System.Windows.Forms.FormStartPosition)resources.GetObject("$this.StartPosition");
            this.Text = resources.GetString("$this.Text");
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpButton);
            this.Closed += new System.EventHandler(this.ShowMyDateForm_Closed);
            this.ResumeLayout(false);
        }

        #endregion

        protected void ShowValues()
        {
            taskDate.Text = m_rEvent.Date.Date.ToString("MMMM dd");
            currentDate.Text = System.DateTime.Now.ToString("MMMM dd");
            eventLabel.Text = m_rEvent.Message;
            notifyLabel.Text = m_rEvent.Notes;
            // The cast assumes Date is a DateSet. With NotifyBefore at 1 the button is enabled,
            // and one click lowers it to 0, which ShowValues would show as disabled.
            notifyTomorrowButton.Enabled = ((RecurringDate) m_rEvent.Date).NotifyBefore > 0;
        }

        public void ShowHelp(object sender, object args)
        {
            HelpViewer.ShowHelp(this, "My_dates");
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            // Close raises Closed, so this handler runs a second time, but that call changes
            // nothing because State is no longer Show.
            ShowMyDateForm_Closed(null, null);
            Close();
        }

        private void ShowMyDateForm_Closed(object sender, System.EventArgs e)
        {
            // Only Show becomes Close, so an Active state set by the postpone button survives the
            // closing.
            if (m_rEvent.State == EventState.Show)
            {
                m_rEvent.State = EventState.Close;
            }
        }

        private void notifyTomorrowButton_Click(object sender, System.EventArgs e)
        {
            ((RecurringDate) m_rEvent.Date).NotifyBefore -= 1;
            // Set before okButton_Click so the Closed handler, which changes only Show, keeps the
            // event Active.
            m_rEvent.State = EventState.Active;
            okButton_Click(null, null);
        }

        /// <summary>
        /// Handles F1 through HelpRequested and opens the same help topic as ShowHelp.
        /// </summary>
        private void OnHelpButton(object sender, System.Windows.Forms.HelpEventArgs e)
        {
            FormHelper.ShowHelp(this, "My_dates");
        }
    }
}
