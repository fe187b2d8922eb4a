// STAND-IN: sign-on is not part of this code. XLiveManagement stands in for the framework's sign-on service: it reads
// the signed-on block (ZZLiveBlock) from table ZZLIVEBM and gives its LOGON_ID and LOGON_LANG; an unknown block has
// neither, so its user has no rights.
namespace Ixlelin.Framework
{
    using Dot.StreamObject;
    using System.Linq;

    public class XLiveManagement
    {
        private static XLiveManagement _Instance = new XLiveManagement();

        public static XLiveManagement getInstance() { return _Instance; }

        public string DbName { get; set; } = "";

        public VContexts this[string cZZLiveBlock]
        {
            get
            {
                return new StreamContext(DbName).Query("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVEBM WHERE ZZLiveBlock = @p0", cZZLiveBlock)
                    .FirstOrDefault() ?? new VContexts();
            }
        }
    }
}
