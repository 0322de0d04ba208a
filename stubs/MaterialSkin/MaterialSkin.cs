// Stand-in for the MaterialSkin library, which no registry here serves: only the members that the
// panel's form calls. The manager applies a dark or light theme and a colour scheme to the forms it
// manages; the list view draws its own header and rows.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MaterialSkin.Controls;

namespace MaterialSkin
{
    public enum MouseState { HOVER, DOWN, OUT }

    // Material Design palette colours, as 0xRRGGBB.
    public enum Primary { Grey500 = 0x9E9E9E, Grey800 = 0x424242, Grey900 = 0x212121 }

    public enum Accent { LightBlue200 = 0x80D8FF }

    public enum TextShade { WHITE = 0xFFFFFF, BLACK = 0x212121 }

    public class ColorScheme
    {
        public readonly Color PrimaryColor, DarkPrimaryColor, LightPrimaryColor, AccentColor, TextColor;

        public ColorScheme(Primary primary, Primary darkPrimary, Primary lightPrimary, Accent accent, TextShade textShade)
        {
            PrimaryColor = Cor((int)primary);
            DarkPrimaryColor = Cor((int)darkPrimary);
            LightPrimaryColor = Cor((int)lightPrimary);
            AccentColor = Cor((int)accent);
            TextColor = Cor((int)textShade);
        }

        private static Color Cor(int rgb) => Color.FromArgb(255, Color.FromArgb(rgb));
    }

    public class MaterialSkinManager
    {
        public enum Themes { LIGHT, DARK }

        public static MaterialSkinManager Instance { get; } = new MaterialSkinManager();

        private readonly List<MaterialForm> forms = new List<MaterialForm>();
        private Themes theme = Themes.LIGHT;
        private ColorScheme colorScheme = new ColorScheme(Primary.Grey800, Primary.Grey900, Primary.Grey500, Accent.LightBlue200, TextShade.WHITE);

        public Themes Theme
        {
            get => theme;
            set { theme = value; forms.ForEach(Aplicar); }
        }

        public ColorScheme ColorScheme
        {
            get => colorScheme;
            set { colorScheme = value; forms.ForEach(Aplicar); }
        }

        public Color BackgroundColor => theme == Themes.DARK ? Color.FromArgb(51, 51, 51) : Color.FromArgb(242, 242, 242);

        public Color TextColor => theme == Themes.DARK ? Color.White : Color.FromArgb(33, 33, 33);

        public void AddFormToManage(MaterialForm form)
        {
            forms.Add(form);
            Aplicar(form);
        }

        private void Aplicar(MaterialForm form)
        {
            form.BackColor = BackgroundColor;
            AplicarControles(form.Controls);
            form.Invalidate(true);
        }

        private void AplicarControles(Control.ControlCollection controles)
        {
            foreach (Control controle in controles)
            {
                if (controle is Label || controle is ButtonBase)
                    controle.ForeColor = colorScheme.TextColor;
                if (controle is MaterialListView)
                    controle.BackColor = BackgroundColor;
                AplicarControles(controle.Controls);
            }
        }
    }
}

namespace MaterialSkin.Controls
{
    public class MaterialForm : Form
    {
        private const int AlturaCabecalho = 64;
        private readonly Font fonteCabecalho = new Font("Segoe UI", 14F);

        /// <summary>
        /// Unlike MaterialSkin's MaterialForm, which sets no border and draws its own caption bar
        /// and window buttons, this form keeps the system border and title bar; OnPaint only paints
        /// a 64-pixel band with the title at the top of the client area.
        /// </summary>
        public MaterialForm()
        {
            // The designer measured its layout (AutoScaleDimensions 7x15) in Segoe UI 9pt.
            Font = new Font("Segoe UI", 9F);
            Padding = new Padding(3, AlturaCabecalho, 3, 3);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var skin = MaterialSkinManager.Instance;
            using (var fundo = new SolidBrush(skin.ColorScheme.PrimaryColor))
                e.Graphics.FillRectangle(fundo, 0, 0, Width, AlturaCabecalho);
            TextRenderer.DrawText(e.Graphics, Text, fonteCabecalho, new Rectangle(16, 0, Width, AlturaCabecalho),
                skin.ColorScheme.TextColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    public class MaterialListView : ListView
    {
        /// <summary>
        /// These properties are only stored here: no handler sets MouseLocation or MouseState and
        /// the drawing never reads them, whereas MaterialSkin's list view tracks the mouse in them
        /// to highlight the row under it.
        /// </summary>
        public bool AutoSizeTable { get; set; }
        public int Depth { get; set; }
        public Point MouseLocation { get; set; }
        public MouseState MouseState { get; set; }

        public MaterialListView()
        {
            OwnerDraw = true;
            DrawColumnHeader += Desenhar;
            DrawSubItem += Desenhar;
        }

        private void Desenhar(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            var skin = MaterialSkinManager.Instance;
            using (var fundo = new SolidBrush(skin.ColorScheme.DarkPrimaryColor))
                e.Graphics.FillRectangle(fundo, e.Bounds);
            TextRenderer.DrawText(e.Graphics, e.Header.Text, Font, e.Bounds,
                skin.ColorScheme.TextColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }

        private void Desenhar(object sender, DrawListViewSubItemEventArgs e)
        {
            var skin = MaterialSkinManager.Instance;
            using (var fundo = new SolidBrush(skin.BackgroundColor))
                e.Graphics.FillRectangle(fundo, e.Bounds);
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, e.Bounds,
                skin.TextColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}
