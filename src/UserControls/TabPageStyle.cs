/*
 * Lists the two tab page styles: Flat and Default.
 */
namespace ExportModule.UserControls
{
    public enum TabPageStyle
    {
        Flat,
        Default
    };
}
