/*
 * Holds a symbol name, a Size and a native-sized integer bgra.
 */
using System.Windows;

namespace EnChartPresentation;

public class EncSymbol
{
    public string sym;
    public Size size;
    public nint bgra;
}
