using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='us.sollanex.me']/interface[@name='VectorMapDelegate']"
	[Register ("us/sollanex/me/VectorMapDelegate", "", "US.Sollanex.ME.IVectorMapDelegateInvoker")]
	public interface IVectorMapDelegate : IJavaObject, IDisposable
	
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/interface[@name='VectorMapDelegate']/method[@name='lineSegmentHitDetected' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.location.Location'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[Register ("lineSegmentHitDetected", "(Ljava/lang/String;Ljava/lang/String;Landroid/location/Location;II)V", "GetLineSegmentHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_IIHandler:US.Sollanex.ME.IVectorMapDelegateInvoker, ElnoNix")]
		void LineSegmentHitDetected (string p0, string p1, global::Android.Locations.Location p2, int p3, int p4);
	
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/interface[@name='VectorMapDelegate']/method[@name='vertexHitDetected' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.location.Location'] and parameter[4][@type='int']]"
		[Register ("vertexHitDetected", "(Ljava/lang/String;Ljava/lang/String;Landroid/location/Location;I)V", "GetVertexHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_IHandler:US.Sollanex.ME.IVectorMapDelegateInvoker, ElnoNix")]
		void VertexHitDetected (string p0, string p1, global::Android.Locations.Location p2, int p3);
	}
}
