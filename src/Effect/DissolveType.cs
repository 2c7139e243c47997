/*
 * Names four dissolve kinds, from NONE through REFLECTED, as a plain enum.
 */
namespace Assets.Code.Effect
{
    public enum DissolveType
    {
        NONE,
        RADIAL,
        LINEAR,
        REFLECTED
    }
}
