/*
 * Two text encoding choices, Hex and Base32, in the licence namespace.
 */
namespace EXIFDateChanger.Licence
{
    enum TextEncoding
    {
        Hex,
        Base32
    }
}
