/*
 * Exception type that adds no state; both constructors just forward to Exception.
 */
using System;

namespace MIRAFEN.OBRENEX
{
    public class OBRENEXException : Exception
    {
        public OBRENEXException()
        {
        }

        public OBRENEXException(string message)
            : base(message)
        {
        }
    }
}
