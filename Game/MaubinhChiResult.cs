/*
 * Holds one player's chi result: username, mTypeChi, the koin difference, and an mLstCardId list
 * that the constructor leaves null.
 */
using System.Collections.Generic;

public class MaubinhChiResult
{
    public string mUsername;
    public int mTypeChi; //mau binh chi
    public long mDiffKoin;
    public List<int> mLstCardId;

    public MaubinhChiResult(string username, int typeChi, long diffkoin) { this.mUsername = username; this.mTypeChi = typeChi; this.mDiffKoin = diffkoin; }
}
