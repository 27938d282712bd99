/*
 * Loads a Wwise sound bank from a managed byte array. BankObject gets from WwiseMemObject a pinned
 * pointer to the bytes, moved to a 16-byte boundary if needed, and passes the pointer and size to
 * AkSoundEngine.LoadBank. destroy unloads the bank with the same id and pointer, and releases the
 * pin only when the unload succeeds, so the GC cannot move the memory while the engine may still
 * read it.
 */
using System;
using System.Runtime.InteropServices;

public class BankObject
{
    WwiseMemObject _memObj;
    IntPtr _memPtr;
    uint _uiBankId;

    public BankObject()
    {
    }

    public void initBankData(byte[] data)
    {
        _memObj = new WwiseMemObject();
        uint uiMemSize = 0;
        // The buffer has to be allocated first, because LoadBank takes both the pointer and the
        // size returned here.
        _memPtr = _memObj.AllocateMem(data, out uiMemSize);
        AkSoundEngine.LoadBank(_memPtr, uiMemSize, out _uiBankId);
    }

    public void destroy()
    {
        // The pointer passed here is the one given to LoadBank.
        AKRESULT hr = AkSoundEngine.UnloadBank(_uiBankId, _memPtr);
        if (hr == AKRESULT.AK_Success && _memObj != null)
        {
            _memObj.destroy();
            _memObj = null;
        }
    }

    /// <summary>
    /// If destroy was never called or the unload failed, the finalizer unloads the bank, and the
    /// pinned handle is freed only once the unload succeeds.
    /// </summary>
    ~BankObject()
    {
        if (_memObj != null)
        {
            destroy();
        }
    }
}

public class WwiseMemObject
{
    private const int WaitMs = 50;
    private const long AK_BANK_PLATFORM_DATA_ALIGNMENT = 16;
    /// <summary>
    /// Equals 15. An address whose low four bits are nonzero is not on a 16-byte boundary.
    /// </summary>
    private const long AK_BANK_PLATFORM_DATA_ALIGNMENT_MASK = (AK_BANK_PLATFORM_DATA_ALIGNMENT - 1);


    private GCHandle ms_pinnedArray;
    private System.IntPtr ms_pInMemoryBankPtr = System.IntPtr.Zero;

    public WwiseMemObject()
    {
    }

    private uint AllocateAlignedBuffer(byte[] data)
    {
        uint bankSize = 0;
        try
        {
            // The original array is pinned first and used as-is if its address is already aligned.
            ms_pinnedArray = GCHandle.Alloc(data, GCHandleType.Pinned);
            ms_pInMemoryBankPtr = ms_pinnedArray.AddrOfPinnedObject();
            bankSize = (uint)data.Length;

            // Align
            if ((ms_pInMemoryBankPtr.ToInt64() & AK_BANK_PLATFORM_DATA_ALIGNMENT_MASK) != 0) //(data must be aligned)
            {
                // Allocate a buffer with some extra size for alignment
                byte[] byteArray = new byte[data.Length + AK_BANK_PLATFORM_DATA_ALIGNMENT];
                // The copy is 16 bytes longer, which leaves room for any shift of up to 15 bytes.
                GCHandle tmpPinnedArray = GCHandle.Alloc(byteArray, GCHandleType.Pinned);
                System.IntPtr pTmpPtr = tmpPinnedArray.AddrOfPinnedObject();
                int shift = 0;
                // Set the data pointer to the next aligned boundary.

                if ((pTmpPtr.ToInt64() & AK_BANK_PLATFORM_DATA_ALIGNMENT_MASK) != 0) //(not aligned)
                {
                    // Rounds up to the next boundary. An address of 0x1003 becomes (0x1003+15) &
                    // ~15 = 0x1010, a shift of 13.
                    Int64 tmpAlignedPtr = (pTmpPtr.ToInt64() + AK_BANK_PLATFORM_DATA_ALIGNMENT_MASK) & ~AK_BANK_PLATFORM_DATA_ALIGNMENT_MASK;
                    shift = (int)(tmpAlignedPtr - pTmpPtr.ToInt64());
                    pTmpPtr = new System.IntPtr(tmpAlignedPtr);
                }
                Array.Copy(data, 0, byteArray, shift, data.Length);
                ms_pInMemoryBankPtr = pTmpPtr;

                // The original pin is released. The stored handle now pins the copy that holds the
                // aligned data.
                ms_pinnedArray.Free();
                ms_pinnedArray = tmpPinnedArray;
            }
        }
        catch
        {
        }
        // If the first GCHandle.Alloc throws, the size stays 0 and the pointer keeps its earlier
        // value.
        return bankSize;
    }

    public IntPtr AllocateMem(byte[] data, out uint uiMemSize)
    {
        uiMemSize = AllocateAlignedBuffer(data);
        return ms_pInMemoryBankPtr;
    }


    // Proprietary destructor
    public void destroy()
    {
        // The handle is freed only when a pointer was obtained, which means a pin was allocated.
        if (ms_pInMemoryBankPtr != System.IntPtr.Zero)
        {
            ms_pinnedArray.Free();
        }
    }
}
