using System;
using System.Runtime.InteropServices;

namespace TVClockDesigner.External
{
	/// <summary>
	/// Creates an outside component by its class id: through COM on Windows, elsewhere the class
	/// of this program that carries the class id as its Guid.
	/// </summary>
	public static class ComActivator
	{
		public static object Create(Guid classId)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				return Activator.CreateInstance(Type.GetTypeFromCLSID(classId));
			foreach (Type type in typeof(ComActivator).Assembly.GetTypes())
			{
				if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(GuidAttribute), false) && type.GUID == classId)
					return Activator.CreateInstance(type);
			}
			throw new COMException("Class not registered: " + classId.ToString("B"), unchecked((int)0x80040154));
		}
	}
}
