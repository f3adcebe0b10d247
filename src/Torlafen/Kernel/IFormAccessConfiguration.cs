/*
 * Answers whether access is granted to a form, identified by its unique name.
 */
namespace Torlafen.Kernel
{
	public interface IFormAccessConfiguration
	{
		bool HasAccessToForm(string uniqueName);
	}
}
