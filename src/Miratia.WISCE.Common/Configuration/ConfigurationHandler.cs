// The configuration a log is opened with: the name of the configuring namespace.
namespace Miratia.WISCE.Common.Configuration
{
    public class ConfigurationHandler
    {
        public ConfigurationHandler(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
