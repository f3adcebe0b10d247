/*
 * Keeps the one process-wide Config that BradeZaApi reads for the endpoint and proxy on every
 * request. Config is null until a caller assigns it.
 */
namespace WebApiLibrary.Config
{
    public sealed class BradeZaConfig : IBradeZaConfig
    {
        private Config config;

        public Config Config
        {
            get
            { 
                return config;
            }

            set
            {
                config = value;
            }
        }

        static BradeZaConfig()
        {
        }

        private BradeZaConfig()
        {
        }

        private static readonly BradeZaConfig instance = new BradeZaConfig();

        public static IBradeZaConfig Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
