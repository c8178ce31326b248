/*
 * Declares an IUnknown-based COM interface that returns two directory paths as strings, plus a
 * helper that activates its class by fixed ID through ComActivator.
 */
using System;
using System.Runtime.InteropServices;

namespace TVClockDesigner.External
{
	[Guid("BE10BA73-F6EB-4C16-B00D-E29FD93146F6")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISLDefaultDirectories 
	{
		string GetSettingsDirectory();

		string GetDefaultDirectory();
	};

	public static class SLDefaultDirectories
	{
		public static readonly Guid ClassId = new Guid("AF581F2B-A951-489B-AFE6-8D6D9D2D0B16");
		public static object Create()
		{
			return ComActivator.Create(ClassId);
		}
	}	
}
