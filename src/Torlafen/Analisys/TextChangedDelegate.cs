/*
 * Declares a delegate type whose callbacks receive only the sending object.
 */
namespace Torlafen.Analisys
{
	public delegate void TextChangedDelegate(object sender);
}
