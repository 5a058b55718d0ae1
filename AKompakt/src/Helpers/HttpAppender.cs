// Stand-in for the HTTP log appender the library builds (the appender class was not in the first
// commit and no log4net release has one). It keeps its settings and sends nothing; LogerSetup never
// attaches it to the logger anyway.
using System.Collections.Generic;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;

namespace AKompakt.Helpers
{
    internal class HttpAppender : AppenderSkeleton
    {
        private readonly List<HttpAppenderAttribute> _parameters = new List<HttpAppenderAttribute>();

        public string Uri { get; set; }

        public void AddParameter(HttpAppenderAttribute parameter)
        {
            _parameters.Add(parameter);
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
        }
    }

    /// <summary>
    /// One form field of the HTTP appender: its name and the layout that renders its value.
    /// </summary>
    internal class HttpAppenderAttribute
    {
        public string Name { get; set; }

        public IRawLayout Layout { get; set; }
    }
}
