// Stand-in for Actipro's shared ActiproSoftware.ComponentModel: a boolean that can defer to a default.
namespace ActiproSoftware.ComponentModel
{
    public enum DefaultableBoolean
    {
        Default,
        True,
        False
    }
}
