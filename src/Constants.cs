/*
 * Defines a single shared string constant whose value is "CDSL".
 */
using System;

namespace FT.Constant
{
    public class Constants
    {
        public const String C_S_CDSL = "CDSL";
    }
}
