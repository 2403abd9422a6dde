/*
 * Reads typed values and lists value and subkey names from the Windows registry through native
 * calls. Each public overload funnels into GetValue, which picks the registry view from the read
 * type. GetValue then invokes one private reader through the GetValueFunc delegate with the
 * matching access flag. Each reader opens its own WindowsRegistryKey in a using block. A reader
 * returns null when the key handle is zero, the query fails or the stored type does not match. The
 * two name listers throw on enumeration errors other than end of list.
 */
namespace SharpSetup.Base {
    using System;
    using System.Text;

    public class WindowsRegistry {

	/// <summary>
	/// Flag 0 leaves the view to the process default, while KEY_WOW64_32KEY and KEY_WOW64_64KEY
	/// force the 32-bit or 64-bit view. Any read type not listed throws ArgumentException.
	/// </summary>
	static T GetValue<T>(string keyName, string valueName, WindowsRegistryReadType readType, GetValueFunc<T> readFunction) {
	    switch(readType) {
		case WindowsRegistryReadType.ReadNative:
		    return readFunction(keyName, valueName, 0);
		case WindowsRegistryReadType.Read32:
		    return readFunction(keyName, valueName, NativeMethods.KEY_WOW64_32KEY);
		case WindowsRegistryReadType.Read64:
		    return readFunction(keyName, valueName, NativeMethods.KEY_WOW64_64KEY);
		case WindowsRegistryReadType.PreferNative:
		    //Get 64bit version and 32Bit version
		    T value64 = readFunction(keyName, valueName, NativeMethods.KEY_WOW64_64KEY);
		    T value32 = readFunction(keyName, valueName, NativeMethods.KEY_WOW64_32KEY);

		    // Both views are read before choosing, so an exception from either read propagates
		    // even when the other value would have been used. IntPtr.Size of 8 means a 64-bit
		    // process, which prefers the 64-bit value. A 32-bit process whose value exists only in
		    // the 64-bit view still gets it through the fallback.
		    if (IntPtr.Size == 8) {
		        //64Bit Arch - 1. Try 64bit 2. Try 32Bit 3. fail
		        if(value64 != null) return value64;
		        if(value32 != null) return value32;
		    }
		    else {
		        //32Bit-Arch - 1. Try 32bit 2. Try 64bit 3. fail
		        if(value32 != null) return value32;
		        if(value64 != null) return value64;
		    }
		    // This is null for every T used here, since all readers produce reference or nullable
		    // types.
		    return default(T);
		default:
		    throw new ArgumentException("Unknown readType value");
	    }
	}

        public static string GetStringValue(string keyName, string valueName) {
            return GetStringValue(keyName, valueName, WindowsRegistryReadType.ReadNative);
        }

        public static string GetStringValue(string keyName, string valueName, WindowsRegistryReadType readType) {
	    return GetValue(keyName, valueName, readType, GetStringValue);
        }

        /// <summary>
        /// Reads REG_SZ or REG_EXPAND_SZ text. Expand-type data is returned as stored, with no
        /// environment variable expansion done here.
        /// </summary>
        static string GetStringValue(string keyName, string valueName, int options) {
            using (WindowsRegistryKey key = new WindowsRegistryKey(keyName, options, true)) {
                if (key.Handle == UIntPtr.Zero) { return null; }

                // On ERROR_MORE_DATA the query writes the needed byte count into bufferSize, and
                // the loop allocates half that many chars. A 10-character value plus its NUL needs
                // 22 bytes, so the first call fails with 2 and the second succeeds with capacity
                // 11.
                uint bufferSize = 2;

                uint dataType;
                StringBuilder buffer;
                int errorCode;

                do {
                    buffer = new StringBuilder((int)bufferSize / 2);
                    errorCode = NativeMethods.RegQueryValueEx(key.Handle, valueName, 0, out dataType, buffer, ref bufferSize);
                }
                while (errorCode == NativeMethods.ERROR_MORE_DATA); //Buffer was too small

                // && binds tighter than ||, so this rejects any failed query and any successful
                // one whose type is neither string kind.
                if (errorCode != NativeMethods.ERROR_SUCCESS || dataType != (uint)NativeMethods.REG_SZ && dataType != (uint)NativeMethods.REG_EXPAND_SZ) {
                    return null;
                }

                //no termination characters required
                return buffer.ToString();
            }
        }

        public static string[] GetMultiStringValue(string keyName, string valueName) {
            return GetMultiStringValue(keyName, valueName, WindowsRegistryReadType.ReadNative);
        }

        public static string[] GetMultiStringValue(string keyName, string valueName, WindowsRegistryReadType readType) {
	    return GetValue(keyName, valueName, readType, GetMultiStringValue);
        }

        /// <summary>
        /// Parses REG_MULTI_SZ data, a run of NUL-terminated strings closed by an extra NUL, into
        /// an array in stored order.
        /// </summary>
        static string[] GetMultiStringValue(string keyName, string valueName, int options) {
            using (WindowsRegistryKey key = new WindowsRegistryKey(keyName, options, true)) {
                if (key.Handle == UIntPtr.Zero) { return null; }

                //Default buffer 64k characters
                uint bufferSize = 128 * 1024;

                uint dataType;
                char[] buffer;
                int errorCode;

                // The buffer holds half the byte count in chars and is reallocated with the larger
                // size reported after ERROR_MORE_DATA.
                do {
                    buffer = new char[bufferSize / 2];
                    errorCode = NativeMethods.RegQueryValueEx(key.Handle, valueName, 0, out dataType, buffer, ref bufferSize);
                }
                while (errorCode == NativeMethods.ERROR_MORE_DATA); //Buffer was too small

                if (errorCode != NativeMethods.ERROR_SUCCESS || dataType != (uint)NativeMethods.REG_MULTI_SZ) {
                    return null;
                }

                System.Collections.Generic.List<String> res = new System.Collections.Generic.List<String>();
                String current = "";
                // bufferSize holds the byte count returned by the query, while i indexes chars, so
                // the scan stops at half of it. A double NUL ends the scan early.
                for (int i = 0; i < bufferSize / 2; i++) {
                    // Each NUL closes the current string, and an empty one stops the scan. So
                    // "a\0bc\0\0" yields ["a", "bc"], and entries after an empty one are dropped.
                    if (buffer[i] != 0) {
                        current += buffer[i];
                        continue;
                    }
                    if (current != "") {
                        res.Add(current);
                        current = "";
                    } else {
                        break;
                    }
                }

                return res.ToArray();
            }
        }

        public static ulong? GetNumericValue(string keyName, string valueName) {
            return GetNumericValue(keyName, valueName, WindowsRegistryReadType.ReadNative);
        }

        public static ulong? GetNumericValue(string keyName, string valueName, WindowsRegistryReadType readType) {
	    return GetValue(keyName, valueName, readType, GetNumericValue);
        }

        /// <summary>
        /// Accepts only a REG_DWORD of exactly 4 bytes, widened to ulong, or a REG_QWORD of exactly
        /// 8 bytes. Any other type or size returns null.
        /// </summary>
        static ulong? GetNumericValue(string keyName, string valueName, int options) {
            using (WindowsRegistryKey key = new WindowsRegistryKey(keyName, options, true)) {
                if (key.Handle == UIntPtr.Zero) { return null; }

                //Default buffer 8 bytes for support 64bit DWORD
                uint bufferSize = 8;

                uint dataType;
                byte[] buffer = new byte[bufferSize];
                int errorCode;

                // This is a single query with no retry, so data longer than 8 bytes fails with
                // ERROR_MORE_DATA and yields null below.
                errorCode = NativeMethods.RegQueryValueEx(key.Handle, valueName, 0, out dataType, buffer, ref bufferSize);

                if (errorCode != NativeMethods.ERROR_SUCCESS) {
                    return null;
                }

                if (dataType == (uint)NativeMethods.REG_DWORD && bufferSize == 4) {
                    return BitConverter.ToUInt32(buffer, 0);
                }
                if (dataType == (uint)NativeMethods.REG_QWORD && bufferSize == 8) {
                    return BitConverter.ToUInt64(buffer, 0);
                }
                return null;
            }
        }

        public static byte[] GetBinaryValue(string keyName, string valueName) {
            return GetBinaryValue(keyName, valueName, WindowsRegistryReadType.ReadNative);
        }

        public static byte[] GetBinaryValue(string keyName, string valueName, WindowsRegistryReadType readType) {
	    return GetValue(keyName, valueName, readType, GetBinaryValue);
        }

        /// <summary>
        /// Returns raw REG_BINARY bytes, and null for any other type.
        /// </summary>
        static byte[] GetBinaryValue(string keyName, string valueName, int options) {
            using (WindowsRegistryKey key = new WindowsRegistryKey(keyName, options, true)) {
                if (key.Handle == UIntPtr.Zero) { return null; }

                //Default buffer 128k
                uint bufferSize = 128 * 1024;

                uint dataType;
                byte[] buffer;
                int errorCode;

                do {
                    buffer = new byte[bufferSize];
                    errorCode = NativeMethods.RegQueryValueEx(key.Handle, valueName, 0, out dataType, buffer, ref bufferSize);
                }
                while (errorCode == NativeMethods.ERROR_MORE_DATA); //Buffer was too small

                if (errorCode != NativeMethods.ERROR_SUCCESS || dataType != (uint)NativeMethods.REG_BINARY) {
                    return null;
                }

                // After success, bufferSize holds the bytes actually written, so the array is
                // trimmed to the data. A 300-byte value returns a 300-element array.
                Array.Resize(ref buffer, (int)bufferSize);

                return buffer;
            }
        }

        public static System.Collections.Generic.IEnumerable<string> ListValues(string keyName) {
            // The null value name is ignored by the lister, which needs only the key.
            return GetValue(keyName, null, WindowsRegistryReadType.ReadNative, ListValues);
        }
        
        public static System.Collections.Generic.IEnumerable<string> ListValues(string keyName, WindowsRegistryReadType readType) {
	    return GetValue(keyName, null, readType, ListValues);
        }
        
        /// <summary>
        /// Collects every value name into a list before the key is disposed, so callers can iterate
        /// after the handle is closed.
        /// </summary>
        static System.Collections.Generic.IEnumerable<string> ListValues(string keyName, string unused, int options) {
            using (WindowsRegistryKey key = new WindowsRegistryKey(keyName, options, true)) {
                if (key.Handle == UIntPtr.Zero) { return null; }

                uint index = 0;

                System.Collections.Generic.List<string> retVal = new System.Collections.Generic.List<string>();

                while (true) {
                    // Reset on each pass, because the enumeration call overwrites bufferSize with
                    // the length of the name it returned.
                    uint bufferSize = 128 * 1024;
                    StringBuilder buffer = new StringBuilder((int)bufferSize);
                    
                    uint errorCode = NativeMethods.RegEnumValue(key.Handle, index++, buffer, ref bufferSize, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                    
                    // Indexes rise from 0 until ERROR_NO_MORE_ITEMS. Any other code throws an
                    // Exception carrying that code.
                    if (errorCode == NativeMethods.ERROR_NO_MORE_ITEMS) {
                        break;
                    }
                    if (errorCode != NativeMethods.ERROR_SUCCESS) {
                        throw new Exception("ListValues failed: " + errorCode);
                    }
                    retVal.Add(buffer.ToString());
                }

                return retVal;
            }
        }

        public static System.Collections.Generic.IEnumerable<string> ListSubkeys(string keyName) {
            return GetValue(keyName, null, WindowsRegistryReadType.ReadNative, ListSubkeys);
        }
        
        public static System.Collections.Generic.IEnumerable<string> ListSubkeys(string keyName, WindowsRegistryReadType readType) {
	    return GetValue(keyName, null, readType, ListSubkeys);
        }
        
        /// <summary>
        /// Mirrors ListValues for subkey names, and discards the last write time each call returns.
        /// </summary>
        static System.Collections.Generic.IEnumerable<string> ListSubkeys(string keyName, string unused, int options) {
            using (WindowsRegistryKey key = new WindowsRegistryKey(keyName, options, true)) {
                if (key.Handle == UIntPtr.Zero) { return null; }

                uint index = 0;

                System.Collections.Generic.List<string> retVal = new System.Collections.Generic.List<string>();

                while (true) {
                    uint bufferSize = 128 * 1024;
                    StringBuilder buffer = new StringBuilder((int)bufferSize);
                    Int64 lastWriteTime;
                    
                    int errorCode = NativeMethods.RegEnumKeyEx(key.Handle, index++, buffer, ref bufferSize, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, out lastWriteTime);
                    
                    if (errorCode == NativeMethods.ERROR_NO_MORE_ITEMS) {
                        break;
                    }
                    if (errorCode != NativeMethods.ERROR_SUCCESS) {
                        throw new Exception("ListSubkeys failed: " + errorCode);
                    }
                    retVal.Add(buffer.ToString());
                }

                return retVal;
            }
        }
        
        /// <summary>
        /// Shape shared by the private readers, so GetValue can run the same read for any registry
        /// view. options is the access flag passed to WindowsRegistryKey.
        /// </summary>
        delegate T GetValueFunc<T>(string keyName, string valueName, int options);
    }
}
