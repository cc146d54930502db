using System;

namespace MIRAFEN.OBRENEX
{
    /// <summary>
    /// Derives from Exception directly, so a handler catching OBRENEXException will not catch this one.
    /// </summary>
    public class OBRENEXItemPropertyNotFoundException : Exception
    {
        string _propertyName;

        public OBRENEXItemPropertyNotFoundException()
        {
        }

        public OBRENEXItemPropertyNotFoundException(string message, string propertyName)
            : base(message)
        {
            this._propertyName = propertyName;
        }
    }
}
