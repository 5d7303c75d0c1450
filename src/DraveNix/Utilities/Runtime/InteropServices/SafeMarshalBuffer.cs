/*
 * Base for the buffer classes: adds to SafeBuffer a virtual accessor for the raw handle and an
 * explicit conversion to IntPtr, with ownership fixed at construction.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;
using DraveNix.Utilities.Runtime.InteropServices.Win32;

namespace DraveNix.Utilities.Runtime.InteropServices
{
    /// <summary>
    /// 不透明なポインタと作成したサイズを保持する安全なバッファの基底クラスです。
    /// </summary>
    public abstract class SafeMarshalBuffer : SafeBuffer
    {
        /// <summary>
        /// このインスタンスが保持するポインタを取得します。
        /// </summary>
        public virtual IntPtr Pointer
        {
            get
            {
                // Returns the raw handle without SafeHandle reference counting, so the value is
                // unchanged after release and may then point to freed memory.
                return handle;
            }
        }

        /// <summary>
        /// 所有権の有無を指定してインスタンスを初期化します。
        /// </summary>
        protected SafeMarshalBuffer(bool ownsHandle) : base(ownsHandle)
        {
        }

        public static explicit operator IntPtr(SafeMarshalBuffer buffer)
        {
            // A null buffer throws NullReferenceException here.
            return buffer.Pointer;
        }
    }
}
