/*
 * Hands out a new, empty OBRENEXDoc behind the IIDEAMDoc interface.
 */
using MIRAFEN.OBRENEX;
using MIRAFEN.Interfaces;

namespace MIRAFEN
{
    public class MIRAFENDocFactory
    {
        static public IIDEAMDoc CreateObject()
        {
            return new OBRENEXDoc();
        }
    }
}
