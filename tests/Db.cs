[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
    using Dot.StreamObject;
    using System.IO;

    /// <summary>
    /// A fresh database made from the schema file, at the path the test configuration names.
    /// </summary>
    public static class Db
    {
        public const string NAME = "IXLELIN";

        public static void Fresh()
        {
            // File.Delete ignores a missing file, so the very first run needs no existing
            // database.
            File.Delete("test.db");
            StreamContext oTrans = new StreamContext(NAME);
            oTrans.Execute(File.ReadAllText("../../site/schema.sql"));
        }

        public static StreamContext Trans()
        {
            return new StreamContext(NAME) { Writeable = true };
        }
    }
}
