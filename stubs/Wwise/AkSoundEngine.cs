// Stand-in for the Wwise sound engine: nothing is played; it keeps the banks it is given, each a
// copy of the bank's bytes read from the memory it is handed. Like the engine, it may be called
// from any thread.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public enum AKRESULT
{
    AK_Success = 1,
    AK_Fail = 2,
    AK_InvalidParameter = 31,
}

public static class AkSoundEngine
{
    private static uint _nextId;

    /// <summary>The loaded banks by id: where their memory is and what it held.</summary>
    public static readonly Dictionary<uint, (IntPtr memory, byte[] data)> banks = new Dictionary<uint, (IntPtr, byte[])>();

    public static AKRESULT LoadBank(IntPtr inMemoryBankPtr, uint inMemoryBankSize, out uint outBankID)
    {
        outBankID = 0;
        if (inMemoryBankPtr == IntPtr.Zero || inMemoryBankSize == 0)
        {
            return AKRESULT.AK_InvalidParameter;
        }
        var data = new byte[inMemoryBankSize];
        Marshal.Copy(inMemoryBankPtr, data, 0, data.Length);
        lock (banks)
        {
            outBankID = ++_nextId;
            banks[outBankID] = (inMemoryBankPtr, data);
        }
        return AKRESULT.AK_Success;
    }

    /// <summary>Fails for a bank that is not loaded from that memory.</summary>
    public static AKRESULT UnloadBank(uint bankID, IntPtr inMemoryBankPtr)
    {
        lock (banks)
        {
            if (!banks.TryGetValue(bankID, out var bank) || bank.memory != inMemoryBankPtr)
            {
                return AKRESULT.AK_Fail;
            }
            banks.Remove(bankID);
        }
        return AKRESULT.AK_Success;
    }
}
