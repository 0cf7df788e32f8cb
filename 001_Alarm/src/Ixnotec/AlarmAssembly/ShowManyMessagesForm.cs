namespace Ixnotec.AlarmAssembly
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using System.ComponentModel;
	using TaskActive = Manager.Abstract.Task.Base;
	using MessageState = Manager.Abstract.Task.TaskState;
	using System.Collections;
	using Ixnotec.Common;
	using ApplicationHelp = global::Reminder.WindowHelper;
	using WindowApi = global::Reminder.WindowHelper;

	// manages queued messages	
	public class ShowManyMessagesForm : Form, INamedHelp, ITaskActiveNotify
	{
		private System.Windows.Forms.Button buttonNewTask;
		private System.Windows.Forms.Button buttonPutOff;
		private System.Windows.Forms.Button buttonCloseForm;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker TaskDate;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonNextTask;
		private System.Windows.Forms.TextBox TaskMessage;
		private ApplicationHelp.Handler editTaskEvent;
		private ApplicationHelp.Handler newTaskEvent;
		ArrayList messageList;

		private event ApplicationHelp.Handler EditTaskEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { editTaskEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { editTaskEvent -= value; }
		}
		private event ApplicationHelp.Handler NewTaskEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { newTaskEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { newTaskEvent -= value; }
		}

		private System.ComponentModel.Container components = null;

		// brings the dialog to the foreground
		public void onClosing(object sender, object e)
		{
			WindowApi.SetForegroundWindow((uint)Handle.ToInt32());
		}

		// constructor
		public ShowManyMessagesForm(Form owner, IList list, ApplicationHelp.Handler newTask, ApplicationHelp.Handler editTask)
		{
			InitializeComponent();
			ApplicationHelp.PrepareForm(this);
			this.TopMost = true;
			this.Owner = owner;
			// Both handlers must be non-null, since they are invoked without a check.
			EditTaskEvent += editTask; 
			NewTaskEvent += newTask; 
			// The copy lets RemoveAt shrink this queue without touching the caller's list, but the
			// TaskActive objects are shared, so state changes reach the caller.
			messageList = new ArrayList(list); // shallow copy			
			ShowNext();
		}

		// mamage resources used
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = 
				new System.Resources.ResourceManager(typeof(ShowManyMessagesForm));
			this.buttonNewTask = new System.Windows.Forms.Button();
			this.buttonPutOff = new System.Windows.Forms.Button();
			this.buttonCloseForm = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.TaskDate = new System.Windows.Forms.DateTimePicker();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonNextTask = new System.Windows.Forms.Button();
			this.TaskMessage = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();

			// This code was generated automatically					
			this.buttonNewTask.AccessibleDescription = resources.GetString("NewTask.AccessibleDescription");
			this.buttonNewTask.AccessibleName = resources.GetString("NewTask.AccessibleName");
			this.buttonNewTask.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NewTask.Anchor")));
			this.buttonNewTask.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("NewTask.BackgroundImage")));
			this.buttonNewTask.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NewTask.Dock")));
			this.buttonNewTask.Enabled = ((bool)(resources.GetObject("NewTask.Enabled")));
			this.buttonNewTask.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("NewTask.FlatStyle")));
			this.buttonNewTask.Font = ((System.Drawing.Font)(resources.GetObject("NewTask.Font")));
			this.buttonNewTask.Image = ((System.Drawing.Image)(resources.GetObject("NewTask.Image")));
			this.buttonNewTask.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NewTask.ImageAlign")));
			this.buttonNewTask.ImageIndex = ((int)(resources.GetObject("NewTask.ImageIndex")));
			this.buttonNewTask.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NewTask.ImeMode")));
			this.buttonNewTask.Location = ((System.Drawing.Point)(resources.GetObject("NewTask.Location")));
			this.buttonNewTask.Name = "NewTask";
			this.buttonNewTask.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NewTask.RightToLeft")));
			this.buttonNewTask.Size = ((System.Drawing.Size)(resources.GetObject("NewTask.Size")));
			this.buttonNewTask.TabIndex = ((int)(resources.GetObject("NewTask.TabIndex")));
			this.buttonNewTask.Text = resources.GetString("NewTask.Text");
			this.buttonNewTask.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NewTask.TextAlign")));
			this.buttonNewTask.Visible = ((bool)(resources.GetObject("NewTask.Visible")));
			this.buttonNewTask.Click += new System.EventHandler(this.buttonNewTask_Click);
			this.buttonPutOff.AccessibleDescription = resources.GetString("PutOff.AccessibleDescription");
			this.buttonPutOff.AccessibleName = resources.GetString("PutOff.AccessibleName");
			this.buttonPutOff.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PutOff.Anchor")));
			this.buttonPutOff.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PutOff.BackgroundImage")));
			this.buttonPutOff.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonPutOff.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PutOff.Dock")));
			this.buttonPutOff.Enabled = ((bool)(resources.GetObject("PutOff.Enabled")));
			this.buttonPutOff.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("PutOff.FlatStyle")));
			this.buttonPutOff.Font = ((System.Drawing.Font)(resources.GetObject("PutOff.Font")));
			this.buttonPutOff.Image = ((System.Drawing.Image)(resources.GetObject("PutOff.Image")));
			this.buttonPutOff.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PutOff.ImageAlign")));
			this.buttonPutOff.ImageIndex = ((int)(resources.GetObject("PutOff.ImageIndex")));
			this.buttonPutOff.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PutOff.ImeMode")));
			this.buttonPutOff.Location = ((System.Drawing.Point)(resources.GetObject("PutOff.Location")));
			this.buttonPutOff.Name = "PutOff";
			this.buttonPutOff.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PutOff.RightToLeft")));
			this.buttonPutOff.Size = ((System.Drawing.Size)(resources.GetObject("PutOff.Size")));
			this.buttonPutOff.TabIndex = ((int)(resources.GetObject("PutOff.TabIndex")));
			this.buttonPutOff.Text = resources.GetString("PutOff.Text");
			this.buttonPutOff.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PutOff.TextAlign")));
			this.buttonPutOff.Visible = ((bool)(resources.GetObject("PutOff.Visible")));
			this.buttonPutOff.Click += new System.EventHandler(this.buttonPutOff_Click);
			this.buttonCloseForm.AccessibleDescription = resources.GetString("CloseForm.AccessibleDescription");
			this.buttonCloseForm.AccessibleName = resources.GetString("CloseForm.AccessibleName");
			this.buttonCloseForm.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CloseForm.Anchor")));
			this.buttonCloseForm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CloseForm.BackgroundImage")));
			this.buttonCloseForm.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buttonCloseForm.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CloseForm.Dock")));
			this.buttonCloseForm.Enabled = ((bool)(resources.GetObject("CloseForm.Enabled")));
			this.buttonCloseForm.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CloseForm.FlatStyle")));
			this.buttonCloseForm.Font = ((System.Drawing.Font)(resources.GetObject("CloseForm.Font")));
			this.buttonCloseForm.Image = ((System.Drawing.Image)(resources.GetObject("CloseForm.Image")));
			this.buttonCloseForm.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CloseForm.ImageAlign")));
			this.buttonCloseForm.ImageIndex = ((int)(resources.GetObject("CloseForm.ImageIndex")));
			this.buttonCloseForm.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CloseForm.ImeMode")));
			this.buttonCloseForm.Location = ((System.Drawing.Point)(resources.GetObject("CloseForm.Location")));
			this.buttonCloseForm.Name = "CloseForm";
			this.buttonCloseForm.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CloseForm.RightToLeft")));
			this.buttonCloseForm.Size = ((System.Drawing.Size)(resources.GetObject("CloseForm.Size")));
			this.buttonCloseForm.TabIndex = ((int)(resources.GetObject("CloseForm.TabIndex")));
			this.buttonCloseForm.Text = resources.GetString("CloseForm.Text");
			this.buttonCloseForm.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CloseForm.TextAlign")));
			this.buttonCloseForm.Visible = ((bool)(resources.GetObject("CloseForm.Visible")));
			this.buttonCloseForm.Click += new System.EventHandler(this.buttonCloseForm_Click);
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label2.Dock")));
			this.label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
			this.label2.Font = ((System.Drawing.Font)(resources.GetObject("label2.Font")));
			this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
			this.label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.ImageAlign")));
			this.label2.ImageIndex = ((int)(resources.GetObject("label2.ImageIndex")));
			this.label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label2.ImeMode")));
			this.label2.Location = ((System.Drawing.Point)(resources.GetObject("label2.Location")));
			this.label2.Name = "label2";
			this.label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label2.RightToLeft")));
			this.label2.Size = ((System.Drawing.Size)(resources.GetObject("label2.Size")));
			this.label2.TabIndex = ((int)(resources.GetObject("label2.TabIndex")));
			this.label2.Text = resources.GetString("label2.Text");
			this.label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.TextAlign")));
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
			this.TaskDate.AccessibleDescription = resources.GetString("TaskDate.AccessibleDescription");
			this.TaskDate.AccessibleName = resources.GetString("TaskDate.AccessibleName");
			this.TaskDate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TaskDate.Anchor")));
			this.TaskDate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TaskDate.BackgroundImage")));
			this.TaskDate.CalendarFont = ((System.Drawing.Font)(resources.GetObject("TaskDate.CalendarFont")));
			this.TaskDate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TaskDate.Dock")));
			this.TaskDate.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("TaskDate.DropDownAlign")));
			this.TaskDate.Enabled = ((bool)(resources.GetObject("TaskDate.Enabled")));
			this.TaskDate.Font = ((System.Drawing.Font)(resources.GetObject("TaskDate.Font")));
			this.TaskDate.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.TaskDate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TaskDate.ImeMode")));
			this.TaskDate.Location = ((System.Drawing.Point)(resources.GetObject("TaskDate.Location")));
			this.TaskDate.Name = "TaskDate";
			this.TaskDate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TaskDate.RightToLeft")));
			this.TaskDate.Size = ((System.Drawing.Size)(resources.GetObject("TaskDate.Size")));
			this.TaskDate.TabIndex = ((int)(resources.GetObject("TaskDate.TabIndex")));
			this.TaskDate.Visible = ((bool)(resources.GetObject("TaskDate.Visible")));
			this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
			this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
			this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
			this.groupBox1.Controls.Add(this.TaskMessage);
			this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
			this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
			this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
			this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
			this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
			this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
			this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = resources.GetString("groupBox1.Text");
			this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
			this.buttonNextTask.AccessibleDescription = resources.GetString("NextTask.AccessibleDescription");
			this.buttonNextTask.AccessibleName = resources.GetString("NextTask.AccessibleName");
			this.buttonNextTask.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NextTask.Anchor")));
			this.buttonNextTask.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("NextTask.BackgroundImage")));
			this.buttonNextTask.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NextTask.Dock")));
			this.buttonNextTask.Enabled = ((bool)(resources.GetObject("NextTask.Enabled")));
			this.buttonNextTask.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("NextTask.FlatStyle")));
			this.buttonNextTask.Font = ((System.Drawing.Font)(resources.GetObject("NextTask.Font")));
			this.buttonNextTask.Image = ((System.Drawing.Image)(resources.GetObject("NextTask.Image")));
			this.buttonNextTask.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NextTask.ImageAlign")));
			this.buttonNextTask.ImageIndex = ((int)(resources.GetObject("NextTask.ImageIndex")));
			this.buttonNextTask.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NextTask.ImeMode")));
			this.buttonNextTask.Location = ((System.Drawing.Point)(resources.GetObject("NextTask.Location")));
			this.buttonNextTask.Name = "NextTask";
			this.buttonNextTask.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NextTask.RightToLeft")));
			this.buttonNextTask.Size = ((System.Drawing.Size)(resources.GetObject("NextTask.Size")));
			this.buttonNextTask.TabIndex = ((int)(resources.GetObject("NextTask.TabIndex")));
			this.buttonNextTask.Text = resources.GetString("NextTask.Text");
			this.buttonNextTask.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NextTask.TextAlign")));
			this.buttonNextTask.Visible = ((bool)(resources.GetObject("NextTask.Visible")));
			this.buttonNextTask.Click += new System.EventHandler(this.buttonNextTask_Click);
			this.TaskMessage.AccessibleDescription = resources.GetString("TaskMessage.AccessibleDescription");
			this.TaskMessage.AccessibleName = resources.GetString("TaskMessage.AccessibleName");
			this.TaskMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TaskMessage.Anchor")));
			this.TaskMessage.AutoSize = ((bool)(resources.GetObject("TaskMessage.AutoSize")));
			this.TaskMessage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TaskMessage.BackgroundImage")));
			this.TaskMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.TaskMessage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TaskMessage.Dock")));
			this.TaskMessage.Enabled = ((bool)(resources.GetObject("TaskMessage.Enabled")));
			this.TaskMessage.Font = ((System.Drawing.Font)(resources.GetObject("TaskMessage.Font")));
			this.TaskMessage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TaskMessage.ImeMode")));
			this.TaskMessage.Location = ((System.Drawing.Point)(resources.GetObject("TaskMessage.Location")));
			this.TaskMessage.MaxLength = ((int)(resources.GetObject("TaskMessage.MaxLength")));
			this.TaskMessage.Multiline = ((bool)(resources.GetObject("TaskMessage.Multiline")));
			this.TaskMessage.Name = "TaskMessage";
			this.TaskMessage.PasswordChar = ((char)(resources.GetObject("TaskMessage.PasswordChar")));
			this.TaskMessage.ReadOnly = true;
			this.TaskMessage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TaskMessage.RightToLeft")));
			this.TaskMessage.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TaskMessage.ScrollBars")));
			this.TaskMessage.Size = ((System.Drawing.Size)(resources.GetObject("TaskMessage.Size")));
			this.TaskMessage.TabIndex = ((int)(resources.GetObject("TaskMessage.TabIndex")));
			this.TaskMessage.Text = resources.GetString("TaskMessage.Text");
			this.TaskMessage.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TaskMessage.TextAlign")));
			this.TaskMessage.Visible = ((bool)(resources.GetObject("TaskMessage.Visible")));
			this.TaskMessage.WordWrap = ((bool)(resources.GetObject("TaskMessage.WordWrap")));
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.buttonNewTask);
			this.Controls.Add(this.buttonPutOff);
			this.Controls.Add(this.buttonCloseForm);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.TaskDate);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonNextTask);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "ShowManyMessagesForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ShowAllMessages_HelpRequested);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.onClosing);
			this.Closed += new System.EventHandler(this.onClose);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}	
		#endregion

		// inform all messageLIst items about state change to 
		private void ChangeState(MessageState state)
		{
			foreach(TaskActive task in messageList)
			{
				task.State = state;
			}
		} 

		// initialize data shown on dialog
		private void ShowNext()
		{
			// Next is off for the last message, so it can only be put off or left for onClose to
			// mark closed.
			buttonNextTask.Enabled = messageList.Count > 1;
			
			// An empty queue closes the dialog at once, even when reached from the constructor.
			if (messageList.Count == 0)
			{
				this.buttonCloseForm_Click(this, EventArgs.Empty);
				return;
			}

			// update controls
			TaskDate.Value = ((TaskActive)messageList[0]).Date.Date;

			// show task message
			TaskMessage.Text = ((TaskActive)messageList[0]).Message;
		}

		// close dialog and set task as closed
		private void buttonCloseForm_Click(object sender, EventArgs e)
		{
			Close();
		}

		// show up new task editing dialog
		private void buttonNewTask_Click(object sender, EventArgs e)
		{
			// With an empty queue this closes the dialog before the new-task handler runs.
			ShowNext();
			this.newTaskEvent(this, EventArgs.Empty);
		}

		// put off current task
		private void buttonPutOff_Click(object sender, EventArgs e)
		{
			((TaskActive)messageList[0]).State = MessageState.Putoff;
			// The handler gets the message before removal, already marked Putoff.
			this.editTaskEvent(this, (TaskActive)messageList[0]);
			// Removing it keeps onClose from overwriting Putoff with Close.
			messageList.RemoveAt(0);
			ShowNext();
		}

		// close current task
		private void buttonNextTask_Click(object sender, EventArgs e)
		{
			((TaskActive)messageList[0]).State = MessageState.Close;
			messageList.RemoveAt(0);
			ShowNext();
		}

		// mark all remaining tasks as closed
		private void onClose(object sender, EventArgs e)
		{
			ChangeState(MessageState.Close);
		}

		// Show Help
		private void ShowAllMessages_HelpRequested(object sender, HelpEventArgs e)
		{
			ApplicationHelp.ShowHelp(this, "reminderall____general_info");
		}
	}
}
