/*
 * Bit flags for drawing aspects, each a distinct power of two, from 1 to 32, so they can be
 * combined with OR.
 */
using System;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes.WTypes
{
    [Flags]
    public enum DVASPECT2 : int
    {
        DVASPECT_CONTENT = 1,
        DVASPECT_THUMBNAIL = 2,
        DVASPECT_ICON = 4,
        DVASPECT_DOCPRINT = 8,
        DVASPECT_OPAQUE = 16,
        DVASPECT_TRANSPARENT = 32
    }

    
}
