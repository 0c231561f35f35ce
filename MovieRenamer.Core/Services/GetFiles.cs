/*
 * Declares an empty class holding only a logger and a constructor that does nothing.
 */
using System.Reflection;

using log4net;

namespace MovieRenamer.Core.Services
{
    public class GetFiles
    {
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public GetFiles()
        { }
    }
}
