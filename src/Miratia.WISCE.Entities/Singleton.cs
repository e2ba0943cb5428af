namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// The project the diagram view shows: its root block (null until a block is opened).
    /// </summary>
    public static class Singleton
    {
        private static readonly Project activeProject = new Project();

        public static Project ActiveProject
        {
            get { return activeProject; }
        }

        public class Project
        {
            public BlockEntity Root { get; set; }
        }
    }
}
