using System;
using System.Runtime.InteropServices;

/// <summary>
/// Custom marshaler that converts native Unicode strings to managed strings.
/// </summary>
public class ConstStringMarshaler : ICustomMarshaler
{   
    // ICustomMarshaler implementation - begin

    /// <summary>
    /// Singleton value
    /// </summary>
    private static ConstStringMarshaler marshaler = new ConstStringMarshaler();

    /// <summary>
    /// GetInstance is used to create and return an instance of the custom marshaler.
    /// </summary>
    /// <param name="cookie">
    /// A pass-through string that can be used to parameterize the behavior of
    /// the custom marshaler.
    /// </param>
    /// <returns>
    /// Returns the Singleton instance of ConstStringMarshaler
    /// </returns>
    public static ICustomMarshaler GetInstance(string cookie)
    {
        // The cookie is ignored, so every marshaling site shares this one stateless instance.
        return marshaler;
    }

    /// <summary>
    /// Convert a native data pointer to a string object
    /// </summary>
    /// <param name="pNativeData">
    /// A pointer to native data needs to be converted to string
    /// </param>
    /// <returns>
    /// A string representing the converted native data pointer
    /// </returns>
    public Object MarshalNativeToManaged(IntPtr pNativeData)
    {
        //Convert unicode string to Managed
        // Native memory is left to its owner; this method only copies the characters and frees
        // nothing.
        return Marshal.PtrToStringUni(pNativeData);
    }

    /// <summary>
    /// Convert a managed data object to a native data pointer
    /// </summary>
    /// <param name="ManagedObj"></param>
    /// <returns></returns>
    public IntPtr MarshalManagedToNative(Object ManagedObj)
    {
        // Allocates one byte and never writes to it, so native code gets a pointer with unset
        // contents, not a copy of ManagedObj. CleanUpNativeData below is empty, so this block is
        // never released and each call leaves one HGlobal allocation behind.
        return Marshal.AllocHGlobal(1);
    }

    /// <summary>
    /// CleanUpManagedData may be called by the custom marshaler to perform 
    /// any additional cleanup on managed data represented by ManagedObj. 
    /// The default implementation of CleanUpManagedData does nothing.
    /// This method cannot fail because it is called from the destructor of
    /// objects whose class implements this method. A failure in the
    /// destructor of an inherited class causes its base class's destructor
    /// not execute. Native resources can leak as a result of this.
    /// </summary>
    /// <param name="ManagedObj"></param>
    public void CleanUpManagedData(Object ManagedObj)
    {
    }

    /// <summary>
    /// GetNativeDataSize can be called by the custom marshaler to determine
    /// the size of a structure it is marshaling. If this functions returns -1,
    /// the interop marshaler uses the actual class size when the type is a value type.
    /// </summary>
    /// <returns>
    /// The default implementation returns -1.
    /// </returns>
    public Int32 GetNativeDataSize()
    {
        // -1 tells the interop marshaler to use the actual class size when the type is a value
        // type.
        return -1;
    }

    /// <summary>
    /// CleanUpNativeData may be called by the custom marshaler to perform any additional
    /// cleanup on the unmanaged pNativeData. 
    /// The default implementation of CleanUpNativeData does nothing.
    ///</summary>
    /// <param name="pNativeData">
    /// </param>
    public void CleanUpNativeData(IntPtr pNativeData)
    {
    }
    // ICustomMarshaler implementation - end
}
