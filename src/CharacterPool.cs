/*
 * Dictionary mapping a character type to that character's context data.
 */
using System.Collections.Generic;

public class CharacterPool:Dictionary<CharacterType,CharacterContext>
{

}
