using System;
using System.Windows.Forms;

namespace Reminder
{

	public partial class MainForm : Form, global::@bool.@as, global::@bool.ILanguageWindow, IReminderForm
	{
		private System.ComponentModel.IContainer gd;
		private MenuItem ge;
		private TabPage gf;
		private TabPage gg;
		private TabPage gh;
		private GroupBox gi;
		private Label gj;
		private Label gk;
		private Label gl;
		private Button gm;
		private CheckBox gn;
		private RichTextBox go;
		private DateTimePicker gp;
		private CheckBox gq;
		private CheckBox gr;
		private CheckBox gs;
		private CheckBox gt;
		private CheckBox gu;
		private RadioButton gv;
		private RadioButton gw;
		private Button gx;
		private Button gy;
		private Button gz;
		private NotifyIcon ha;
		private ContextMenu hb;
		private MainMenu hc;
		private MenuItem hd;
		private MenuItem he;
		private MenuItem hf;
		private MenuItem hg;
		private MenuItem hh;
		private MenuItem hi;
		private MenuItem hj;
		private MenuItem hk;
		private MenuItem hl;
		private MenuItem hm;
		private MenuItem hn;
		private MenuItem ho;
		private RadioButton hp;
		private ComboBox hq;
		private TextBox hr;
		private Button hs;
		private CheckBox ht;
		private OpenFileDialog hu;
		private TabControl hv;
		private GroupBox hw;
		private DataGrid hx;
		private GroupBox hy;
		private RadioButton hz;
		private RadioButton ia;
		private DataGridTableStyle ib;
		private RadioButton ic;
		private RadioButton id;
		private RadioButton ie;
		private ComboBox ig;
		private TextBox ih;
		private Button ii;
		private Timer ij;
		private Timer ik;
		private DataGridTextBoxColumn il;
		private DataGridTextBoxColumn im;
		private DataGridTextBoxColumn io;
		private TabPage ip;
		private GroupBox iq;
		private GroupBox ir;
		private Label it;
		private Button iu;
		private Button iv;
		private Button iw;
		private DataGrid ix;
		private ComboBox iy;
		private ComboBox iz;
		private ComboBox ja;
		private ComboBox jb;
		private ClockFace jc;
		private ClockFace jd;
		private Label je;
		private ClockFace jf;
		private DataGridTableStyle jg;
		private DataGridTextBoxColumn jh;
		private DataGridTextBoxColumn ji;
		private DataGridTextBoxColumn jj;
		private DataGridTextBoxColumn jk;
		private GroupBox jl;
		private MenuItem jm;
		private MenuItem jn;
		private TrayMenuItem jo;
		private TrayMenuItem jp;
		private TrayMenuItem jq;
		private TrayMenuItem jr;
		private TrayMenuItem js;
		private TrayMenuItem jt;
		private TrayMenuItem ju;
		private TrayMenuItem jv;
		private TabPage jw;
		private ListBox jx;
		private Button jy;
		private Button jz;
		private Button ka;
		private Button kb;
		private Button kc;
		private WebLink kd;
		private WebLink ke;
		private WebLink kf;
		private GroupBox kg;
		private Label kh;
		private Label ki;
		private Label kj;
		private Label kk;
		private ImageList kl;
		private WebLink km;
		private Button kn;
		private ClockFace ko;
		private TabPage kp;
		private ContextMenu kq;
		private MenuItem kr;
		private MenuItem ks;
		private MenuItem kt;
		private global::Manager.Abstract.Task.Base ku;
		private ContextMenu kv;
		private MenuItem kw;
		private MenuItem kx;
		private MenuItem ky;
		private GroupBox kz;
		private Label la;
		private Label lb;
		private Label lc;
		private Label ld;
		private Label le;
		private Label lf;
		private Label lg;
		private Label lh;
		private Label li;
		private Label lj;
		private Label lk;
		private Label ll;
		private Button lm;
		private Button ln;
		private DataGrid lo;
		private DataGridTableStyle lp;
		private DataGridTextBoxColumn lq;
		private DataGridTextBoxColumn lr;
		private DataGridTextBoxColumn ls;
		private DateTimePicker lt;
		private DateTimePicker lu;
		private global::Manager.Abstract.HolidayList lv;
		private Label lw;
		private Label lx;
		private Label ly;
		private Label lz;
		private TrayMenuItem ma;
		private ContextMenu mb;
		private MenuItem mc;
		private MenuItem md;
		private MenuItem me;
		private MenuItem mf;
		private MenuItem mg;
		private MenuItem mh;
		private MenuItem mi;
		private MenuItem mj;
		private MenuItem mk;
		private MenuItem ml;
		private Label mm;
		private Label mn;
		private MenuItem mo;
		private FolderBrowserDialog mp;
		private MenuItem mq;
		private CheckBox mr;
		private CheckBox ms;
		private MenuItem mt;
		private readonly int[] ga = new int[] {65, 25};
		private readonly int[] gb = new int[] {18, 77, 35};
		private readonly int[] gc = new int[] {106, 106};
		private bool mv = false;
		private TrayMenuItem mu;

		public MainForm()
		{
			// The language is set before the form is built, so controls created afterwards pick up
			// the current language.
			LanguageManager.Manager.CurrentLanguage = global::Manager.Client.FolderSettings.CurrentLanguage;
			this.InitializeComponent();
			WindowHelper.PrepareForm(this);
			this.initializeState();
		}

		public void @as(object by, object on)
		{
			// Where aaw() holds but @as() does not, the work goes to the restricted path in @base,
			// so a single change handler serves both states.
			if (global::@bool.@bool.aaw() && !global::@bool.@bool.@as()) {
				this.@base(this, null);
				return;
			}
			gn.Enabled = true;
			gq.Enabled = true;
			gr.Enabled = true;
			gs.Enabled = true;
			gt.Enabled = true;
			ht.Enabled = true;
			gu.Enabled = true;
			iw.Enabled = true;
			// The kw menu item always copies iw, so button and menu never disagree.
			kw.Enabled = iw.Enabled;
			kr.Enabled = true;
			ks.Enabled = true;
			kt.Enabled = true;
			// Removing before adding keeps exactly one double-click handler on the grid, even
			// though this method runs again on every change event.
			hx.DoubleClick -= new EventHandler(holidayEdit_Click);
			hx.DoubleClick += new EventHandler(holidayEdit_Click);
			mc.Enabled = true;
			ln.Enabled = mc.Enabled;
			ms.Enabled = true;
		}
		public void @base(object by, object on)
		{
			gn.Enabled = false;
			gq.Enabled = false;
			gr.Enabled = false;
			gs.Enabled = false;
			gt.Enabled = false;
			ht.Enabled = false;
			gu.Enabled = false;
			// The add controls stay on only while fewer than two date tasks exist: with 0 or 1
			// they are enabled, and at 2 they turn off.
			iw.Enabled = global::Manager.TaskManager.Manager.TaskList.MyDateTasks.Count < 2;
			kw.Enabled = iw.Enabled;
			kr.Enabled = false;
			ks.Enabled = false;
			kt.Enabled = false;
			// Double-click editing of the grid is taken away in this state, and removing it here
			// is harmless when it was never attached.
			hx.DoubleClick -= new EventHandler(holidayEdit_Click);
			// The same limit of fewer than two items holds for the second list, and ln always
			// mirrors mc.
			mc.Enabled = PhoneList.Manager.List.Count < 2;
			ln.Enabled = mc.Enabled;
			ms.Enabled = false;
		}

		private void form_Shown(object by, EventArgs on)
		{
			this.Hide();
			// Hiding first keeps the window off screen while the password dialog is up. With no
			// stored password hash the check is skipped; a cancelled dialog exits the application
			// and none of the alarm loading below runs.
			if (global::Manager.Client.FolderSettings.UserPasswordHash == "" || new global::@as.PasswordDialog().ShowDialog(this) == DialogResult.OK) {
				this.initHolidays();
				this.loadDatesList();
				this.loadPhonesList();
				this.loadWorldTimeList();
				this.loadHiddenFiles();
				((global::Manager.Class.State)global::Manager.TaskManager.Manager.TaskList).ChangedEvent += new EventHandler(this.@as);
				PhoneList.Manager.ChangedEvent += new WindowHelper.Handler(this.@as);
				// The timers and the tray icon start only after loading and subscription, so no
				// tick or tray action runs against lists that are not loaded yet.
				ik.Enabled = true;
				ha.Visible = true;
				ij.Enabled = true;
			} else {
				Application.Exit();
			}
		}

		/// <summary>
		/// Write-only; the value is stored in mv and only kept here.
		/// </summary>
		public bool AutoStart {
			set { mv = value; }
		}

		protected override void Dispose(bool by)
		{
			// Components in gd are disposed only on an explicit Dispose call, not from a
			// finalizer.
			if (by && gd != null) {
				gd.Dispose();
			}
			base.Dispose(by);
		}
	}
}
