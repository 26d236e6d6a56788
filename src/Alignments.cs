/// <summary>
/// Alignment values with fixed numbers, so int casts give evil 0, good 1 and neutral 2.
/// </summary>
public enum Alignments { evil=0 , good=1 , neutral=2 };
