/// <summary>
/// Lists the character identifiers; Max follows the last one, so it equals the character count, 14.
/// </summary>
public enum Character
{
  ID_CHARACTER_FBLAKE, ID_CHARACTER_PMORTIMER, ID_CHARACTER_MMORGANI,
  ID_CHARACTER_SHARKEY, ID_CHARACTER_OLRIK, ID_CHARACTER_RM01,
  ID_CHARACTER_MULINO, ID_CHARACTER_MULINO2, ID_CHARACTER_FMITTERAND,
  ID_CHARACTER_FATHERHENRI, ID_CHARACTER_RM02, ID_CHARACTER_ARCHEO01,
  ID_CHARACTER_ARCHEO02, ID_CHARACTER_RM03,

  Max,
}
