/*
 * Plugin hooks: one runs before an entry is submitted with a cancel flag, the other runs afterward
 * with the returned entry.
 */
using System.Web;
using System.ComponentModel;

namespace PromoNet
{
	public interface IEntryPlugin
	{
		void PreProcess(HttpRequest request, ContestEntry entry, CancelEventArgs e);

		void PostProcess(HttpResponse response, ContestEntry serviceResponse);
	}
}
