/*
 * Exposes two log4net loggers, looked up by the names BusinessLogger and DebugLogger, through
 * static properties backed by one eagerly created instance. What they write depends on the log4net
 * configuration in effect.
 */
using log4net;
using log4net.Config;
using log4net.Appender;

namespace niconicoSeigaGetter
{
    public class Loggers
    {
        /// <summary>
        /// Created during type initialization, so both loggers are fetched before either property
        /// is first read.
        /// </summary>
        private static Loggers instance = new Loggers();
        private Loggers()
        {
            buisinessLog = LogManager.GetLogger("BusinessLogger");
            debugLog = LogManager.GetLogger("DebugLogger");
        }

        private ILog buisinessLog;
        public static ILog BusinessLog
        {
            get
            {
                return instance.buisinessLog;
            }
        }

        private ILog debugLog;
        public static ILog DebugLog
        {
            get
            {
                return instance.debugLog;
            }
        }
    }
}
