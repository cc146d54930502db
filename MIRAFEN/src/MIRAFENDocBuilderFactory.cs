/*
 * Hands out a new OBRENEXDocBuilder behind the IIDEAMDocBuilder interface.
 */
using MIRAFEN.OBRENEX;
using MIRAFEN.Interfaces;

namespace MIRAFEN
{
    public class MIRAFENDocBuilderFactory
    {
        static public IIDEAMDocBuilder CreateObject()
        {
            return new OBRENEXDocBuilder();
        }
    }
}
