/*
 * Dictionary mapping each bonus effect to its prepared Bonus instance.
 */
using System.Collections.Generic;

public class BonusPool: Dictionary<Effects,Bonus>
{
}
