using ABI.System.Collections.Generic;
using System.Collections;
using System.Collections.Generic;
#nullable enable
namespace WinRT.ObraLorGenericHelpers
{
    internal static partial class IEnumerable_System_Collections_Generic_IReadOnlyList_byte_
    {
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        [global::System.Runtime.InteropServices.UnmanagedCallersOnlyAttribute(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_First_0(nint thisPtr, nint* __return_value__)
        {
            *__return_value__ = default;
            try
            {
                *__return_value__ = MarshalInterface<global::System.Collections.Generic.IEnumerator<global::System.Collections.Generic.IReadOnlyList<global::System.Byte>>>.FromManaged(IEnumerableMethods<global::System.Collections.Generic.IReadOnlyList<global::System.Byte>>.Abi_First_0(thisPtr));
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
}
namespace WinRT.ObraLorGenericHelpers
{

    internal static partial class IEnumerable_System_Collections_IList
    {
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        [global::System.Runtime.InteropServices.UnmanagedCallersOnlyAttribute(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_First_0(nint thisPtr, nint* __return_value__)
        {
            *__return_value__ = default;
            try
            {
                *__return_value__ = MarshalInterface<global::System.Collections.Generic.IEnumerator<IList>>.FromManaged(IEnumerableMethods<IList>.Abi_First_0(thisPtr));
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
}
namespace WinRT.ObraLorGenericHelpers
{

    internal static partial class IReadOnlyList_System_Collections_Generic_IEnumerable_object_
    {
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetAt_0(nint thisPtr, uint index, nint* __return_value__)
        {
            global::System.Collections.Generic.IEnumerable<object>? __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<object>>.Abi_GetAt_0(thisPtr, index);
                *__return_value__ = MarshalInterface<global::System.Collections.Generic.IEnumerable<object>>.FromManaged(__return_value___);
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnlyAttribute(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_IndexOf_2(nint thisPtr, nint value, uint* index, byte* __return_value__)
        {
            bool __return_value___ = default;
            *index = default;
            *__return_value__ = default;
            uint _index = default;
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<object>>.Abi_IndexOf_2(thisPtr, MarshalInterface<global::System.Collections.Generic.IEnumerable<object>>.FromAbi(value), out _index);
                *index = _index;
                *__return_value__ = __return_value___ ? (byte)1 : (byte)0;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetMany_3(nint thisPtr, uint startIndex, int __itemsSize, nint items, uint* __return_value__)
        {
            uint __return_value___ = default;
            *__return_value__ = default;
            var itemsArray = MarshalInterface<global::System.Collections.Generic.IEnumerable<object>>.FromAbiArray((__itemsSize, items));
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<object>>.Abi_GetMany_3(thisPtr, startIndex, ref itemsArray);
                MarshalInterface<global::System.Collections.Generic.IEnumerable<object>>.CopyManagedArray(itemsArray, items);
                *__return_value__ = __return_value___;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_Size_1(nint thisPtr, uint* __return_value__)
        {
            uint __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<object>>.Abi_get_Size_1(thisPtr);
                *__return_value__ = __return_value___;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
}
namespace WinRT.ObraLorGenericHelpers
{

    internal static partial class IReadOnlyList_System_Collections_Generic_IReadOnlyList_object_
    {
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetAt_0(nint thisPtr, uint index, nint* __return_value__)
        {
            global::System.Collections.Generic.IReadOnlyList<object>? __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IReadOnlyList<object>>.Abi_GetAt_0(thisPtr, index);
                *__return_value__ = MarshalInterface<global::System.Collections.Generic.IReadOnlyList<object>>.FromManaged(__return_value___);
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_IndexOf_2(nint thisPtr, nint value, uint* index, byte* __return_value__)
        {
            bool __return_value___ = default;
            *index = default;
            *__return_value__ = default;
            uint _index = default;
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IReadOnlyList<object>>.Abi_IndexOf_2(thisPtr, MarshalInterface<global::System.Collections.Generic.IReadOnlyList<object>>.FromAbi(value), out _index);
                *index = _index;
                *__return_value__ = __return_value___ ? (byte)1 : (byte)0;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetMany_3(nint thisPtr, uint startIndex, int __itemsSize, nint items, uint* __return_value__)
        {
            uint __return_value___ = default;
            *__return_value__ = default;
            var itemsArray = MarshalInterface<global::System.Collections.Generic.IReadOnlyList<object>>.FromAbiArray((__itemsSize, items));
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IReadOnlyList<object>>.Abi_GetMany_3(thisPtr, startIndex, ref itemsArray);
                MarshalInterface<global::System.Collections.Generic.IReadOnlyList<object>>.CopyManagedArray(itemsArray, items);
                *__return_value__ = __return_value___;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_Size_1(nint thisPtr, uint* __return_value__)
        {
            uint __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IReadOnlyList<object>>.Abi_get_Size_1(thisPtr);
                *__return_value__ = __return_value___;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
}
namespace WinRT.ObraLorGenericHelpers
{

    internal static partial class IEnumerator_string
    {
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_MoveNext_2(nint thisPtr, byte* __return_value__)
        {
            bool __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IEnumeratorMethods<global::System.String>.Abi_MoveNext_2(thisPtr);
                *__return_value__ = __return_value___ ? (byte)1 : (byte)0;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetMany_3(nint thisPtr, int __itemsSize, nint items, uint* __return_value__)
        {
            uint __return_value___ = default;
            *__return_value__ = default;
            var itemsArray = MarshalString.FromAbiArray((__itemsSize, items));
            try
            {
                __return_value___ = IEnumeratorMethods<global::System.String>.Abi_GetMany_3(thisPtr, ref itemsArray);
                Marshaler<global::System.String>.CopyManagedArray.Invoke(itemsArray, items);
                *__return_value__ = __return_value___;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_Current_0(nint thisPtr, nint* __return_value__)
        {
            string? __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IEnumeratorMethods<global::System.String>.Abi_get_Current_0(thisPtr);
                *__return_value__ = MarshalString.FromManaged(__return_value___);
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_HasCurrent_1(nint thisPtr, byte* __return_value__)
        {
            bool __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IEnumeratorMethods<global::System.String>.Abi_get_HasCurrent_1(thisPtr);
                *__return_value__ = __return_value___ ? (byte)1 : (byte)0;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
}
namespace WinRT.ObraLorGenericHelpers
{

    internal static partial class IEnumerable_System_Collections_Generic_IEnumerable_char_
    {
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_First_0(nint thisPtr, nint* __return_value__)
        {
            *__return_value__ = default;
            try
            {
                *__return_value__ = MarshalInterface<global::System.Collections.Generic.IEnumerator<global::System.Collections.Generic.IEnumerable<global::System.Char>>>.FromManaged(IEnumerableMethods<global::System.Collections.Generic.IEnumerable<global::System.Char>>.Abi_First_0(thisPtr));
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
}
namespace WinRT.ObraLorGenericHelpers
{

    internal static partial class IEnumerator_System_Collections_IList
    {
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_MoveNext_2(nint thisPtr, byte* __return_value__)
        {
            bool __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IEnumeratorMethods<IList>.Abi_MoveNext_2(thisPtr);
                *__return_value__ = __return_value___ ? (byte)1 : (byte)0;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetMany_3(nint thisPtr, int __itemsSize, nint items, uint* __return_value__)
        {
            uint __return_value___ = default;
            *__return_value__ = default;
            var itemsArray = MarshalInterface<IList>.FromAbiArray((__itemsSize, items));
            try
            {
                __return_value___ = IEnumeratorMethods<IList>.Abi_GetMany_3(thisPtr, ref itemsArray);
                MarshalInterface<IList>.CopyManagedArray(itemsArray, items);
                *__return_value__ = __return_value___;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_Current_0(nint thisPtr, nint* __return_value__)
        {
            IList? __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IEnumeratorMethods<IList>.Abi_get_Current_0(thisPtr);
                *__return_value__ = MarshalInterface<IList>.FromManaged(__return_value___);
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_HasCurrent_1(nint thisPtr, byte* __return_value__)
        {
            bool __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IEnumeratorMethods<IList>.Abi_get_HasCurrent_1(thisPtr);
                *__return_value__ = __return_value___ ? (byte)1 : (byte)0;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
}
namespace WinRT.ObraLorGenericHelpers
{

    internal static partial class IEnumerable_System_Collections_IEnumerable
    {
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_First_0(nint thisPtr, nint* __return_value__)
        {
            *__return_value__ = default;
            try
            {
                *__return_value__ = MarshalInterface<global::System.Collections.Generic.IEnumerator<IEnumerable>>.FromManaged(IEnumerableMethods<IEnumerable>.Abi_First_0(thisPtr));
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
}
namespace WinRT.ObraLorGenericHelpers
{

    internal static partial class IEnumerable_string
    {
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_First_0(nint thisPtr, nint* __return_value__)
        {
            *__return_value__ = default;
            try
            {
                *__return_value__ = MarshalInterface<global::System.Collections.Generic.IEnumerator<string>>.FromManaged(IEnumerableMethods<string>.Abi_First_0(thisPtr));
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
}
namespace WinRT.ObraLorGenericHelpers
{

    internal static partial class IEnumerator_System_Collections_Generic_IReadOnlyList_byte_
    {
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_MoveNext_2(nint thisPtr, byte* __return_value__)
        {
            bool __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IEnumeratorMethods<global::System.Collections.Generic.IReadOnlyList<global::System.Byte>>.Abi_MoveNext_2(thisPtr);
                *__return_value__ = __return_value___ ? (byte)1 : (byte)0;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetMany_3(nint thisPtr, int __itemsSize, nint items, uint* __return_value__)
        {
            uint __return_value___ = default;
            *__return_value__ = default;
            var itemsArray = MarshalInterface<global::System.Collections.Generic.IReadOnlyList<global::System.Byte>>.FromAbiArray((__itemsSize, items));
            try
            {
                __return_value___ = IEnumeratorMethods<global::System.Collections.Generic.IReadOnlyList<global::System.Byte>>.Abi_GetMany_3(thisPtr, ref itemsArray);
                MarshalInterface<global::System.Collections.Generic.IReadOnlyList<global::System.Byte>>.CopyManagedArray(itemsArray, items);
                *__return_value__ = __return_value___;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_Current_0(nint thisPtr, nint* __return_value__)
        {
            global::System.Collections.Generic.IReadOnlyList<global::System.Byte>? __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IEnumeratorMethods<global::System.Collections.Generic.IReadOnlyList<global::System.Byte>>.Abi_get_Current_0(thisPtr);
                *__return_value__ = MarshalInterface<global::System.Collections.Generic.IReadOnlyList<global::System.Byte>>.FromManaged(__return_value___);
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_HasCurrent_1(nint thisPtr, byte* __return_value__)
        {
            bool __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IEnumeratorMethods<global::System.Collections.Generic.IReadOnlyList<global::System.Byte>>.Abi_get_HasCurrent_1(thisPtr);
                *__return_value__ = __return_value___ ? (byte)1 : (byte)0;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
}
namespace WinRT.ObraLorGenericHelpers
{

    internal static partial class IReadOnlyList_System_Collections_Generic_IList_byte_
    {
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetAt_0(nint thisPtr, uint index, nint* __return_value__)
        {
            global::System.Collections.Generic.IList<global::System.Byte>? __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IList<global::System.Byte>>.Abi_GetAt_0(thisPtr, index);
                *__return_value__ = MarshalInterface<global::System.Collections.Generic.IList<global::System.Byte>>.FromManaged(__return_value___);
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_IndexOf_2(nint thisPtr, nint value, uint* index, byte* __return_value__)
        {
            bool __return_value___ = default;
            *index = default;
            *__return_value__ = default;
            uint _index = default;
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IList<global::System.Byte>>.Abi_IndexOf_2(thisPtr, MarshalInterface<global::System.Collections.Generic.IList<global::System.Byte>>.FromAbi(value), out _index);
                *index = _index;
                *__return_value__ = __return_value___ ? (byte)1 : (byte)0;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetMany_3(nint thisPtr, uint startIndex, int __itemsSize, nint items, uint* __return_value__)
        {
            uint __return_value___ = default;
            *__return_value__ = default;
            var itemsArray = MarshalInterface<global::System.Collections.Generic.IList<global::System.Byte>>.FromAbiArray((__itemsSize, items));
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IList<global::System.Byte>>.Abi_GetMany_3(thisPtr, startIndex, ref itemsArray);
                MarshalInterface<global::System.Collections.Generic.IList<global::System.Byte>>.CopyManagedArray(itemsArray, items);
                *__return_value__ = __return_value___;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_Size_1(nint thisPtr, uint* __return_value__)
        {
            uint __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IList<global::System.Byte>>.Abi_get_Size_1(thisPtr);
                *__return_value__ = __return_value___;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
}
namespace WinRT.ObraLorGenericHelpers
{

    internal static partial class IReadOnlyList_System_Collections_Generic_IEnumerable_char_
    {
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetAt_0(nint thisPtr, uint index, nint* __return_value__)
        {
            global::System.Collections.Generic.IEnumerable<global::System.Char>? __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<global::System.Char>>.Abi_GetAt_0(thisPtr, index);
                *__return_value__ = MarshalInterface<global::System.Collections.Generic.IEnumerable<global::System.Char>>.FromManaged(__return_value___);
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_IndexOf_2(nint thisPtr, nint value, uint* index, byte* __return_value__)
        {
            bool __return_value___ = default;
            *index = default;
            *__return_value__ = default;
            uint _index = default;
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<global::System.Char>>.Abi_IndexOf_2(thisPtr, MarshalInterface<global::System.Collections.Generic.IEnumerable<global::System.Char>>.FromAbi(value), out _index);
                *index = _index;
                *__return_value__ = __return_value___ ? (byte)1 : (byte)0;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetMany_3(nint thisPtr, uint startIndex, int __itemsSize, nint items, uint* __return_value__)
        {
            uint __return_value___ = default;
            *__return_value__ = default;
            var itemsArray = MarshalInterface<global::System.Collections.Generic.IEnumerable<global::System.Char>>.FromAbiArray((__itemsSize, items));
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<global::System.Char>>.Abi_GetMany_3(thisPtr, startIndex, ref itemsArray);
                MarshalInterface<global::System.Collections.Generic.IEnumerable<global::System.Char>>.CopyManagedArray(itemsArray, items);
                *__return_value__ = __return_value___;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_Size_1(nint thisPtr, uint* __return_value__)
        {
            uint __return_value___ = default;
            *__return_value__ = default;
            try
            {
                __return_value___ = IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<global::System.Char>>.Abi_get_Size_1(thisPtr);
                *__return_value__ = __return_value___;
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
}
