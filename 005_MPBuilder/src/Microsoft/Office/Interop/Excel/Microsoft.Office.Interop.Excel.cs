/*
 * Declares minimal late-bound COM views of Excel cell borders, so a caller can pick one edge from
 * the borders collection and read or set its line style. Calls go through IDispatch by the
 * dispatch IDs shown, not by vtable order.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	[ComImport]
	[TypeIdentifier]
	[Guid("00020854-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Border
	{
		/// <summary>
		/// Typed as object because the value is marshalled as a VARIANT.
		/// </summary>
		[DispId(119)]
		object LineStyle
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(119)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(119)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
	}

    [ComImport]
    [TypeIdentifier]
    [Guid("00020855-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Borders : IEnumerable
    {
        /// <summary>
        /// Dispatch ID 0 is the default member, so indexing maps to the collection's default item
        /// lookup.
        /// </summary>
        [IndexerName("_Default")]
        [DispId(0)]
        Border this[[In] XlBordersIndex Index]
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
