/*
 * User control that shows a date, an event line and read-only multi-line notes, stacked top to
 * bottom inside thin margin panels. The Date, Event and Notes properties write straight into the
 * labels and text box and then invalidate the control. On Load, the notes box takes the parent's
 * background, and all three take the control's font, so the text box looks like the labels.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;


using System.Globalization;

namespace Clock.Productivity
{
	/// <summary>
	/// Summary description for MyDateControl.
	/// </summary>
	public class MyDateControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel rigthPanel;
		private System.Windows.Forms.Panel leftPanel;
		private System.Windows.Forms.Panel centerPanel;

		private System.Windows.Forms.TextBox notesLabel;
		private System.Windows.Forms.Label eventLabel;
		private System.Windows.Forms.Label dateLabel;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private DateTime my_date = DateTime.Now;

		public MyDateControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.topPanel = new System.Windows.Forms.Panel();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.centerPanel = new System.Windows.Forms.Panel();
			this.rigthPanel = new System.Windows.Forms.Panel();
			this.leftPanel = new System.Windows.Forms.Panel();
			this.notesLabel = new System.Windows.Forms.TextBox();
			this.eventLabel = new System.Windows.Forms.Label();
			this.dateLabel = new System.Windows.Forms.Label();
			this.panel3.SuspendLayout();
			this.centerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// topPanel
			// 
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(200, 8);
			this.topPanel.TabIndex = 1;
			// 
			// bottomPanel
			// 
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Location = new System.Drawing.Point(0, 76);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(200, 0);
			this.bottomPanel.TabIndex = 2;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.centerPanel);
			this.panel3.Controls.Add(this.rigthPanel);
			this.panel3.Controls.Add(this.leftPanel);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 8);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(200, 68);
			this.panel3.TabIndex = 3;
			// 
			// centerPanel
			// 
			this.centerPanel.Controls.Add(this.notesLabel);
			this.centerPanel.Controls.Add(this.eventLabel);
			this.centerPanel.Controls.Add(this.dateLabel);
			this.centerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.centerPanel.Location = new System.Drawing.Point(8, 0);
			this.centerPanel.Name = "centerPanel";
			this.centerPanel.Size = new System.Drawing.Size(184, 68);
			this.centerPanel.TabIndex = 4;
			// 
			// rigthPanel
			// 
			this.rigthPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.rigthPanel.Location = new System.Drawing.Point(192, 0);
			this.rigthPanel.Name = "rigthPanel";
			this.rigthPanel.Size = new System.Drawing.Size(8, 68);
			this.rigthPanel.TabIndex = 3;
			// 
			// leftPanel
			// 
			this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftPanel.Location = new System.Drawing.Point(0, 0);
			this.leftPanel.Name = "leftPanel";
			this.leftPanel.Size = new System.Drawing.Size(8, 68);
			this.leftPanel.TabIndex = 0;
			// 
			// notesLabel
			// 
			this.notesLabel.AcceptsReturn = true;
			this.notesLabel.AcceptsTab = true;
			this.notesLabel.BackColor = System.Drawing.SystemColors.Control;
			this.notesLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.notesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.notesLabel.Location = new System.Drawing.Point(0, 28);
			this.notesLabel.Multiline = true;
			this.notesLabel.Name = "notesLabel";
			this.notesLabel.ReadOnly = true;
			this.notesLabel.Size = new System.Drawing.Size(184, 40);
			this.notesLabel.TabIndex = 11;
			this.notesLabel.Text = "1\r\n2\r\n3\r\n4";
			// 
			// eventLabel
			// 
			this.eventLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.eventLabel.Location = new System.Drawing.Point(0, 14);
			this.eventLabel.Name = "eventLabel";
			this.eventLabel.Size = new System.Drawing.Size(184, 14);
			this.eventLabel.TabIndex = 10;
			this.eventLabel.Text = "eventLabel";
			// 
			// dateLabel
			// 
			this.dateLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.dateLabel.Location = new System.Drawing.Point(0, 0);
			this.dateLabel.Name = "dateLabel";
			this.dateLabel.Size = new System.Drawing.Size(184, 14);
			this.dateLabel.TabIndex = 9;
			this.dateLabel.Text = "dateLabel";
			// 
			// MyDateControl
			// 
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.bottomPanel);
			this.Controls.Add(this.topPanel);
			this.Name = "ViewMyDateControl";
			this.Size = new System.Drawing.Size(200, 76);
			this.Load += new System.EventHandler(this.MyDateControl_Load);
			this.panel3.ResumeLayout(false);
			this.centerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		[Category("MyDateTask")]
		[Description("The date of my date.")]
		public DateTime Date
		{
			get{ return my_date; }
			set{ my_date = value; 
			// The label always shows month name and two-digit day in US English, for example
			// "March 05".
			dateLabel.Text = my_date.ToString("MMMM dd", new CultureInfo("en-US"));	
			this.Invalidate();
			}
			}

		[Category("MyDateTask")]
		[Description("The event of my date.")]
		[DefaultValue("")]
		public string Event
		{
			get{ return eventLabel.Text;}
			set{ eventLabel.Text = value; this.Invalidate();}
			}

		[Category("MyDateTask")]
		[Description("The notes of my date.")]
		[DefaultValue("")]
		public string Notes
		{
			get{ return notesLabel.Text;}
			set{ 

				// The text is split with ReadLine, which accepts \r\n, \n or \r. So "a\nb" becomes
				// two lines, and the box then shows them with its own line breaks.
				StringReader reader = new StringReader(value);
				string line = null;
				
				ArrayList array = new ArrayList();
				
				while( (line = reader.ReadLine()) != null )
				{
					array.Add(line);
				}

				notesLabel.Lines = (string[])array.ToArray(typeof(string));
				
				this.Invalidate();
			}
		}

		private void MyDateControl_Load(object sender, EventArgs e)
		{
			// Runs on Load and reads Parent, so the control must already sit in a container by
			// then.
			notesLabel.BackColor = this.Parent.BackColor;
		
			dateLabel.Font		= this.Font;
			eventLabel.Font		= this.Font;
			notesLabel.Font		= this.Font;
		}
	}
}
