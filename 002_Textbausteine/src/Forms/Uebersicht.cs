using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using NLog;
using Textbausteine.Properties;
using Textbausteien.TP;
using Textbausteien.TP.AutocompleteMenuNS;
using Textbausteine;
using Textbausteine.Klassen;
using Textbausteine.Model.XML;
using Clipboard = System.Windows.Forms.Clipboard;
using Screen = System.Windows.Forms.Screen;

namespace Textbausteine.Forms
{
  public partial class Uebersicht : Form
  {
    [DllImport("user32.dll")]
    internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    internal static readonly IntPtr InvalidHandleValue = IntPtr.Zero;
    [DllImport("user32.dll", SetLastError = true)]
    static extern IntPtr GetForegroundWindow();
    [DllImport("User32")]
    private static extern int SetForegroundWindow(IntPtr hwnd);
    protected override void WndProc(ref System.Windows.Forms.Message m)
    {
      switch (m.Msg)
      {
        case WM_NCHITTEST:
          base.WndProc(ref m);
          if ((int)m.Result == HTCLIENT)
          {
            m.Result = (IntPtr)HTCAPTION;
          }
          return;

      }
      base.WndProc(ref m);
    }
    internal const int SW_MAXIMIZE = 3;
    #region Member

    private const int WM_NCHITTEST = 0x84;//132
    private const int HTCLIENT = 0x1;
    private const int HTCAPTION = 0x2;
    private IntPtr hFore;
    private List<Baustein> _bausteine;
    private TypeAutoComplete TypeAutoComplete=TypeAutoComplete.Auto;
    private AutocompleteMenu autocompleteMenu1;
    private bool _formClosing = false;
    private static Logger Log = LogManager.GetCurrentClassLogger();
    IntPtr lastWindowHandle;
    private bool UseLastWindowHandle;
    public static Uebersicht InstanceForm;
    #endregion
    #region Konstructor

    /// <summary>
    /// Initializes a new instance of the <see cref="Uebersicht"/> class.
    /// </summary>
    public Uebersicht()
    {
      InitializeComponent();
      InstanceForm = this;
    }

    public Uebersicht(bool useLastWindowHandle = false)
    {
      if (useLastWindowHandle)
        lastWindowHandle = GetForegroundWindow();

      InitializeComponent();
      UseLastWindowHandle = useLastWindowHandle;
      InstanceForm = this;
    }
    #endregion
    #region Events

    private void Uebersicht_Load(object sender, EventArgs e)
    {
      _bausteine = FrmMain.Instance.AllMvModels.SelectMany(i => i.Bausteine.SelectMany(s => s.Descendants().ToList()).ToList()).ToList();
      autocompleteMenu1 = new AutocompleteMenu
      {
        MaximumSize = new Size(300, 200),
        Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 204),
        ImageList = imageListAutoComlete,
        TargetControlWrapper = null,
        MinFragmentLength = 1,
        SearchTyp = SearchType.MultiColumnBeschreibung
      };
      SetAutoCompleteItems();
      IntPtr handle = UseLastWindowHandle ? lastWindowHandle : Process.GetCurrentProcess().MainWindowHandle; 
      var screen = Screen.FromHandle(handle);
      this.Location = new Point(screen.WorkingArea.Right - Width, screen.WorkingArea.Top);
      ProcessWatcher.StartWatch(GetForegroundWindow());
      autocompleteMenu1.Hovered += autocompleteMenu1_Hovered;
      autocompleteMenu1.Selected += autocompleteMenu1_Selected;
      autocompleteMenu1.Show(tbEingabe,true);
    }
    void autocompleteMenu1_Hovered(object sender, HoveredEventArgs e)
    {
      if (e.Item == null) return;
      var item = e.Item as MulticolumnAutocompleteItem;
      // Beschreibung
      var beschreibung = item?.MenuTextByColumns[0];
      // Guid
      var guid = item?.Text;
      e.Item.ToolTipTitle = "Textbaustein: " + beschreibung;
      var b = _bausteine.FirstOrDefault(c => c.guid == guid);
      if (b == null) return;
      string toolTip = b.beschreibung;
      if (b.Rtfformat)
      {
        RichTextBox lRtf = new RichTextBox();
        lRtf.Rtf = b.beschreibung;
        toolTip = lRtf.Text;
        lRtf.Dispose();
      }

      e.Item.ToolTipText = toolTip.Substring(0, Math.Min(toolTip.Length, 200));
    }

    private void btnLos_Click(object sender, EventArgs e)
    {

      Baustein lBaustein = null;
      if (tbEingabe.Tag != null && tbEingabe.Tag.ToString().Length>0)
        lBaustein = _bausteine.FirstOrDefault(c => c.guid == (string)tbEingabe.Tag);
      else if (tbEingabe.Tag != null) // a clipboard entry picked from the list: its guid is ""
        lBaustein = new Baustein() {beschreibung = tbEingabe.Text, Rtfformat = false, guid = null};
      else
      {
        switch (TypeAutoComplete)
        {
          case TypeAutoComplete.Auto:
            lBaustein = _bausteine.FirstOrDefault(c => c.autotext == tbEingabe.Text);
            break;
          case TypeAutoComplete.Clip:
            lBaustein = new Baustein() {beschreibung = tbEingabe.Text, Rtfformat = false, guid = null};
            break;
          case TypeAutoComplete.Historie:
            lBaustein = _bausteine.FirstOrDefault(c => c.value == tbEingabe.Text);
            break;
          case TypeAutoComplete.Alle:
            lBaustein = _bausteine.FirstOrDefault(c => c.value == tbEingabe.Text);
            break;
        }
      }
      if (lBaustein == null)
      {
        FrmMain.BTastenOderMausAbfangen = true;
        return;
      }
      if (lBaustein.guid!=null)
        Historie.AddEintrag(lBaustein.guid);
      var text = lBaustein.beschreibung;
      bool lIsRichtext = lBaustein.Rtfformat;
      FrmMain.BTastenOderMausAbfangen = false;
      Visible = false;
     var lIntPtr = ProcessWatcher.LastHandle;
      if (lIntPtr != InvalidHandleValue)
      {
        SetForegroundWindow(lIntPtr);
        ShowWindow(lIntPtr, SW_MAXIMIZE);
      }

      if (text.Length > V.MEinstellungen.HoleEinstell<int>(Einstellung.AnzahlZW))
        TextSender.SendeTextClip(new IncludeRequest() { CountBackshlash = 0, Text = text,FormatRTF = lIsRichtext});
      else
        TextSender.SendeText(new IncludeRequest() { CountBackshlash = 0, Text = text,FormatRTF = lIsRichtext});
      FrmMain.BTastenOderMausAbfangen = true;
      var lThread = new Thread(ShowForm);
      lThread.Start();
    }
    private void ShowForm()
    {
      Thread.Sleep(1500);
      InstanceForm.Invoke(new Action(() =>
      {
        InstanceForm.Visible = true;
        InstanceForm.tbEingabe.Text = string.Empty;
        InstanceForm.tbEingabe.Tag = null;
      }));
    }
    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams cp = base.CreateParams;
        cp.ExStyle |= 0x08000000 | 0x00000080;
        return cp;
      }
    }
    private void Uebersicht_Deactivate(object sender, EventArgs e)
    {
#if DEBUG 
      Debug.WriteLine("Uebersicht_Deactivate");
#endif
      if (!_formClosing)
        Opacity = 0.9;
    }
    private void Uebersicht_Activated(object sender, EventArgs e)
    {
#if DEBUG 
      Debug.WriteLine("Uebersicht_Activated");
#endif
      Opacity = 1;
    }
    private void Uebersicht_FormClosed(object sender, FormClosedEventArgs e)
    {
      if (autocompleteMenu1==null) return;
      autocompleteMenu1.Hovered -= autocompleteMenu1_Hovered;
      autocompleteMenu1.Selected -= autocompleteMenu1_Selected;
    }
    #endregion
    private void btnAlle_Click(object sender, EventArgs e)
    {
      TypeAutoComplete = TypeAutoComplete.Auto;
      SetAutoCompleteItems();
      tbEingabe.Focus();
      if (autocompleteMenu1.Items.Any())
        autocompleteMenu1.Show(tbEingabe, true); //show only if control focused
    }

    private void SetAutoCompleteItems()
    {
      int[] columnWidth = {200, 50};
      autocompleteMenu1.Items = null;
      autocompleteMenu1.SetAutocompleteItems(new List<MulticolumnAutocompleteItem>());
      var lHistorieItems = 
        Historie.HoleHistorieListe().Join(_bausteine, o => o, i => i.guid, (o, i) => new MulticolumnAutocompleteItem(new[] {i.beschreibung.RtfToText(),i.autotext},i.guid, true, true) { ColumnWidth = columnWidth,ImageIndex = 1})
        .ToArray();
      
      var lClipItems =
        ClipBoardViewer.HoleClipListe().Select(i => new MulticolumnAutocompleteItem(new []{i.DataText.RtfToText(), ""}, "", true,true){ColumnWidth = columnWidth, ImageIndex = 2}).ToArray();

      lClipItems.ToList().ForEach(i=>autocompleteMenu1.AddItem(i));
      _bausteine.Where(c => c.beschreibung.Length>0).OrderBy(o=>o.beschreibung.RtfToText())
        .ToList()
        .ForEach(
          s => autocompleteMenu1.AddItem(new MulticolumnAutocompleteItem(new[] {s.beschreibung.RtfToText(), s.autotext},s.guid,true, true) { ColumnWidth = columnWidth ,ImageIndex = GetImageIndex(s,lHistorieItems)}));

    }

    private int GetImageIndex(Baustein s, MulticolumnAutocompleteItem[] lMultiItems)
    {
      if (lMultiItems.Any(c=>c.Text==s.guid))
        return 1;
      return 0;
    }

    private void btnHistorie_Click(object sender, EventArgs e)
    {
      int[] columnWidth ={200, 50};
      TypeAutoComplete = TypeAutoComplete.Historie;

      var lHistorieItems =
        Historie.HoleHistorieListe()
          .Join(_bausteine, o => o, i => i.guid,
            (o, i) =>
              new MulticolumnAutocompleteItem(new[] {i.beschreibung.RtfToText(), i.autotext}, i.guid, true, true)
              {
                ColumnWidth = columnWidth,
                ImageIndex = 1
              })
          .ToArray();
      autocompleteMenu1.SetAutocompleteItems(lHistorieItems);
      tbEingabe.Focus();
      if (autocompleteMenu1.Items.Any())
        autocompleteMenu1.Show(tbEingabe, true);
      else
      {
        toolTipBallon.Show("Keine Einträge vorhanden!", tbEingabe, 0, 20);
      }
    }
    private void btnClip_Click()
    {
      int[] columnWidth =  {200, 50};
      TypeAutoComplete = TypeAutoComplete.Clip;
      
      var lClipItems =
       ClipBoardViewer.HoleClipListe().Select(i => new MulticolumnAutocompleteItem(new []{i.DataText.RtfToText(), ""}, "", true,true){ColumnWidth = columnWidth, ImageIndex = 2}).ToArray();

      autocompleteMenu1.SetAutocompleteItems(lClipItems);
      tbEingabe.Focus();
      if (autocompleteMenu1.Items.Any())
        autocompleteMenu1.Show(tbEingabe, true);
      else
      {
        toolTipBallon.Show("Keine Einträge vorhanden!", tbEingabe, 0, 20);
      }
    }
    private void tbEingabe_Enter(object sender, EventArgs e)
    {
#if DEBUG
      Debug.WriteLine("tbEingabe_Enter");
#endif
    }

    private void rbModus_CheckedChanged(object sender, EventArgs e)
    {
      var rb = sender as RadioButton;
      toolTipBallon.Hide(tbEingabe);
      tbEingabe.Text = "";
      if (rb != null && rb.Checked)
      {
        if (rb.Name==rbAlle.Name)
          btnAlle_Click(null,null);
        if (rb.Name == rbHistorie.Name)
          btnHistorie_Click(null, null);
        if (rb.Name == rbClip.Name)
          btnClip_Click();
      } 
      Activate();
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
      _formClosing = true;
      Close();
    }

    void autocompleteMenu1_Selected(object sender, SelectedEventArgs e)
    {
      if (e.Item == null) return;
      var item = e.Item as MulticolumnAutocompleteItem;
      tbEingabe.Text = item?.MenuTextByColumns[0]; //change text in this control
      tbEingabe.Tag = item?.Text;
      tbEingabe.Select();
      btnLos_Click(null,null);
    }

    private void Uebersicht_Shown(object sender, EventArgs e)
    {
      autocompleteMenu1.Show(tbEingabe, true);
      tbEingabe.Select();
  }

    private void tbEingabe_Click(object sender, EventArgs e)
    {
      tbEingabe.Text = "";
      tbEingabe.Tag = null;
      tbEingabe.Focus();
      Activate();
      autocompleteMenu1.Show(tbEingabe, true);
    }
  }
  

}
