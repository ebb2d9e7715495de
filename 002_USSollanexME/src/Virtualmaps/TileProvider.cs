using System;
using Android.Runtime;

namespace US.Sollanex.ME.Virtualmaps
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='us.sollanex.me.virtualmaps']/interface[@name='TileProvider']"
	[Register ("us/sollanex/me/virtualmaps/TileProvider", "", "US.Sollanex.ME.Virtualmaps.ITileProviderInvoker")]
	public interface ITileProvider : IJavaObject, IDisposable
	
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me.virtualmaps']/interface[@name='TileProvider']/method[@name='requestTile' and count(parameter)=1 and parameter[1][@type='us.sollanex.me.virtualmaps.TileProviderRequest']]"
		[Register ("requestTile", "(Lus/sollanex/me/virtualmaps/TileProviderRequest;)V", "GetRequestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_Handler:US.Sollanex.ME.Virtualmaps.ITileProviderInvoker, ElnoNix")]
		void RequestTile (global::US.Sollanex.ME.Virtualmaps.TileProviderRequest p0);
	}
}
