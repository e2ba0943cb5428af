namespace Miratia.WISCE.UI.Views.Diagram
{
    partial class Diagram
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.Panel viewPanel;
        private MiniGraph MiniGraph;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.viewPanel = new System.Windows.Forms.Panel();
            this.viewArea = new Canvas();
            this.MiniGraph = new MiniGraph();
            this.viewPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // viewArea
            // 
            this.viewArea.Location = new System.Drawing.Point(0, 0);
            this.viewArea.Size = new System.Drawing.Size(1000, 800);
            this.viewArea.CanvasLocationChanged += new System.EventHandler<Miratia.WISCE.MVVM.LocationEventArgs>(this.DiagramCanvas_OnLocationChanged);
            this.viewArea.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ViewableArea_OnMouseDown);
            this.viewArea.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.ViewableArea_OnMouseWheel);
            // 
            // viewPanel
            // 
            this.viewPanel.Controls.Add(this.viewArea);
            this.viewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // MiniGraph
            // 
            this.MiniGraph.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.MiniGraph.Location = new System.Drawing.Point(460, 4);
            this.MiniGraph.Size = new System.Drawing.Size(120, 80);
            this.MiniGraph.Canvas = this.viewArea;
            // 
            // Diagram
            // 
            this.Controls.Add(this.MiniGraph);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.viewPanel);
            this.Size = new System.Drawing.Size(600, 400);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DiagramControl_OnKeyDown);
            this.viewPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
