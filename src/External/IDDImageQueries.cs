/*
 * Each static class holds a fixed COM class ID and passes it to ComActivator.Create, returning the
 * created instance as an untyped object.
 */
using System;
using System.Runtime.InteropServices;

namespace TVClockDesigner.External
{
	public static class ImageImportQuery
	{
		public static readonly Guid ClassId = new Guid("E1E7AFC0-5C24-471D-B5E6-F821524F9A78");
		public static object Create()
		{
			return ComActivator.Create(ClassId);
		}
	}

	public static class ImageExportQuery
	{		
		public static readonly Guid ClassId = new Guid("D0724EA6-BAF4-449C-B2B3-FF9DA04B3EC1");
		public static object Create()
		{
			return ComActivator.Create(ClassId);
		}
	}
}
