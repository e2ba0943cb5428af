namespace Miratia.WISCE.UI.Views.Registers
{
    partial class RegisterMapControl
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_Grid = new SourceGrid.Grid();
            this.SuspendLayout();
            // 
            // m_Grid
            // 
            this.m_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Grid.Location = new System.Drawing.Point(0, 0);
            this.m_Grid.Name = "m_Grid";
            // 
            // RegisterMapControl
            // 
            this.Controls.Add(this.m_Grid);
            this.Name = "RegisterMapControl";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
        }
    }
}
