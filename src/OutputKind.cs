/*
 * Defines four levels; None is zero, the default value, and each later member is one higher.
 */
using System.Windows.Forms;
public enum OutputKind
{
    None,
    Low,
    Medium,
    High
}
