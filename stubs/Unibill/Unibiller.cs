// Stand-in for Unibill's billing: no purchase was ever made here, so there is nothing to restore.
using UnityEngine;

public static class Unibiller
{
    public static void restoreTransactions()
    {
        Debug.Log("No purchases to restore");
    }
}
