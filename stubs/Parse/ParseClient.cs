// Stand-in for the Parse SDK's ParseClient: Initialize records the configuration (server address and keys); nothing is dialled, as the store is in-process (ParseStore).
namespace Parse
{
    public static class ParseClient
    {
        public struct Configuration
        {
            public string ApplicationId { get; set; }
            public string WindowsKey { get; set; }
            public string Server { get; set; }
        }

        public static Configuration CurrentConfiguration { get; private set; }

        public static void Initialize(Configuration configuration)
        {
            CurrentConfiguration = configuration;
        }
    }
}
