/*
 * Lists the nine alignments, numbered 1 to 9 from LawfulGood to ChaoticEvil.
 */
namespace CharacterCreator.Models
{
	public enum AlignmentType
	{
		LawfulGood = 1,
		NeutralGood = 2,
		ChaoticGood = 3,
		LawfulNeutral = 4,
		TrueNeutral = 5,
		ChaoticNeutral = 6,
		LawfulEvil = 7,
		NeutralEvil = 8,
		ChaoticEvil = 9
	}
}
