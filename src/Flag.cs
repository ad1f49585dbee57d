/*
 * Packs up to 32 on/off flags into one uint, one bit per integer value of T, which is meant to be
 * an enum. The constructor's value supplies the enum type and, in GetFlags, the number of entries
 * to return.
 */
using System;
using UnityEngine;

public class Flag<T> where T : IConvertible
{
    private uint flag = 0x0;
    private T temp;

    private uint BASE_FLAG = 1;

    public Flag(T arg_flag_max)
    {
        temp = arg_flag_max;
    }

    /// <summary>
    /// Valid positions are 0 through 31, one for each bit of the uint; true means out of range.
    /// </summary>
    private bool ErrorCheck(T num)
    {
        int size = 8 * 4;

        if (num.ToInt32(null) >= size)
            return true;

        if (num.ToInt32(null) < 0)
            return true;

        return false;
    }

    public void OnFlag(T num)
    {
        if (!ErrorCheck(num))
        {
            flag |= (BASE_FLAG << num.ToInt32(null));
        }
        else
            Debug.LogWarning("Not able to turn ON the " + num);
    }

    public void OffFlag(T num)
    {
        if (!ErrorCheck(num))
        {
            flag &= ~(BASE_FLAG << num.ToInt32(null));
        }
        else
            Debug.LogWarning("Not able to turn OFF the " + num);
    }

    /// <summary>
    /// Unlike OnFlag and OffFlag, this method ignores out-of-range positions without a warning.
    /// </summary>
    public void SetFlag(T num, bool arg_flag)
    {
        if (arg_flag)
        {
            if (!ErrorCheck(num))
            {
                flag |= (BASE_FLAG << num.ToInt32(null));
            }
        }
        else
        {
            if (!ErrorCheck(num))
            {
                flag &= ~(BASE_FLAG << num.ToInt32(null));
            }
        }
    }

    public void SetFlag(bool arg_flag)
    {
        string[] names = Enum.GetNames(temp.GetType());
        Array array = Enum.GetValues(temp.GetType());

        // Stops one short of the name count, so the last value in GetValues order keeps its state.
        for (int i = 0; i < (names.Length - 1); i++)
        {
            SetFlag((T)array.GetValue(i), arg_flag);
        }
    }

    public bool GetFlag(T num)
    {
        // Out-of-range positions always read as false.
        if ((flag & (BASE_FLAG << num.ToInt32(null))) != 0 && !ErrorCheck(num))
            return true;

        return false;
    }

    public bool[] GetFlags()
    {
        // The array length is the constructor value's integer. For example, a value of 4 yields
        // four entries for the first four enum values.
        bool[] flags = new bool[temp.ToInt32(null)];
        Array array = Enum.GetValues(temp.GetType());

        for (int i = 0; i < flags.Length; i++)
        {
            flags[i] = GetFlag((T)array.GetValue(i));
        }

        return flags;
    }

    public void ShowFlag(T num)
    {
        Debug.Log(num.GetType().Name + "." + num.ToString() + ": " + GetFlag(num).ToString());
    }

    public void ShowAllFlag()
    {
        string[] names = Enum.GetNames(temp.GetType());
        Array array = Enum.GetValues(temp.GetType());

        for (int i = 0; i < (names.Length - 1); i++)
        {
            Debug.Log(temp.GetType().Name + "." + names[i] + ": " + GetFlag((T)array.GetValue(i)).ToString());
        }
    }
}
