/*
 * Bit flags in which AutoTranslated_All (0xFF) includes both the Normal and the Touch bits.
 */
using UnityEngine;

namespace I2.Loc
{
	public enum TranslationFlag
	{
		AutoTranslated_Normal = 0x01,
		AutoTranslated_Touch = 0x02,
		AutoTranslated_All = 0xFF
	}

}
