using System;

namespace PortablePersonality.Protocol
{
    public static class PpConverter
    {
        /// <summary>
        /// True exactly for a defined PpProfilingMode value.
        /// </summary>
        public static bool IsValidProfilingMode(int mode)
        {
            return Enum.IsDefined(typeof(PpProfilingMode), mode);
        }
    }
}
