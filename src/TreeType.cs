/*
 * Kinds of tree. A CrashTree names its kind, and TreeEffectControl plays the breaking effect with
 * the TreeSample of the same kind, one sample a kind.
 */

/// <summary>
/// 树的类型
/// </summary>
public enum TreeType
{
    Tree01 = 0,
    Tree02 = 1,
}
