// Stand-in for the protection key's COM server (ProgId TkxCnxBT.CnxBT). The key is a device that
// is not here, so this stand-in always refuses: Initialize answers 0 and nothing makes it accept.
// It has only the members that LicenseData calls before a key is accepted.
using System.Runtime.InteropServices;

namespace TkxCnxBT
{
    [ProgId("TkxCnxBT.CnxBT")]
    public class CnxBT
    {
        public int Key
        {
            get { return 0; }
        }

        public object GetInterface(int key, int cryptKey)
        {
            return new CnxBTInterface();
        }
    }

    public class CnxBTInterface
    {
        public int Initialize()
        {
            return 0;
        }
    }
}
