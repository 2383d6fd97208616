/*
 * Four stages numbered 1 to 4; the default value 0 matches no member.
 */
namespace Lorrolio.CRMS.Common
{
	public enum InureFlag
	{
		Check =1,
		Audi=2,
		Effecitive=3,
		Complete=4
	}
}
