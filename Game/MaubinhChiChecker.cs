/*
 * Classifies sets of card ids, where id / 4 is a rank from 0 to 12 and id % 4 is a suit, and many
 * steps move ids 0–3 (rank 0) to 52–55 so that rank 0 counts above rank 12. checkChi runs the row
 * detectors from the strongest category to the weakest and returns the first match, with the
 * single highest card as its fallback. checkThangTrang does the same over the 13-card special
 * hands, and some of those checks run only when the current game code is "bingnew". isLung decides
 * whether the row that should be stronger loses, first by category order and then by rank keys
 * built by the getCardNumberCompare helpers. Many detectors, and every compare helper, sort or
 * rewrite the list they are given in place, so callers' lists come back changed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds only static members and nested types, so no state is kept between calls.
/// </summary>
public class MaubinhChiChecker
{
    /// <summary>
    /// Groups the cards of one suit for is3Thung.
    /// </summary>
    private class SuitStatus
    {
        public int idxSuit;
        public int numCard;
        public List<int> lstCardId = new List<int>();

        public SuitStatus(int idxSuit, List<int> lstCardId)
        {
            this.idxSuit = idxSuit;
            this.lstCardId = lstCardId;
            // numCard is read once from the list, so changing lstCardId later does not update it.
            numCard = lstCardId.Count;
        }
    };

    /// <summary>
    /// Orders ints from largest to smallest. The compare helpers use it so their key lists start
    /// with the highest rank.
    /// </summary>
    public class SortLonDenNhoComparer : IComparer<int>
    {
        public int Compare(int a, int b)
        {
            if (a == b)
                return 0;

            if (a > b)
				return -1;

            return 1;
        }
    }


    /// <summary>
    /// A detector's result: a category constant and the cards that form it. This may be fewer than
    /// the whole row, e.g. only the pair for BINH_DOI or the single high card for the mau thau
    /// fallback.
    /// </summary>
    public class ChiStatus
    {
        public List<int> mLstCardId = new List<int>();
        /// <summary>
        /// 8 is the value of BINH_MAU_THAU.
        /// </summary>
        public int mBinhState = 8;

        public ChiStatus(int binhState, List<int> lstCardId)
        {
            mBinhState = binhState;
            mLstCardId = lstCardId;
        }

        /// <summary>
        /// Shared miss value returned by most detectors, and its card list is null. checkChi and
        /// checkThangTrang return a detector's status only when it matches, so this object never
        /// leaves them. Because it is one shared instance, changing its fields would change every
        /// later miss.
        /// </summary>
        public static ChiStatus MauThau = new ChiStatus(MaubinhChiChecker.BINH_MAU_THAU, null);
    };

    /// <summary>
    /// Row categories, from 0 for the strongest to 8 for the weakest. checkChi tries its detectors
    /// in this order.
    /// </summary>
    public const int BINH_THUNG_PHA_SANH = 0;
    public const int BINH_TU_QUY = 1;
    public const int BINH_CU_LU = 2;
    public const int BINH_THUNG = 3;
    public const int BINH_SANH = 4;
    public const int BINH_SAM_CO = 5;
    public const int BINH_THU = 6;
    public const int BINH_DOI = 7;
    public const int BINH_MAU_THAU = 8;

    // Binh thang trang
    public const int BINH_RONG_CUON = 9;
    public const int BINH_SANH_RONG = 10;
    public const int BINH_NAM_DOI_MOT_SAM = 11;
    public const int BINH_LUC_PHE_BON = 12;
    public const int BINH_BA_THUNG = 13;
    public const int BINH_BA_SANH = 14;
    public const int BINH_BINH_LUNG = 15;

    public const int BINH_SAM_CO_CHI_CUOI = 16;
    public const int BINH_CU_LU_CHI_GIUA = 17;
    public const int BINH_TU_QUY_CHI_DAU = 18;
    public const int BINH_TU_QUY_CHI_GIUA = 19;
    public const int BINH_THUNG_PHA_SANH_CHI_DAU = 20;
    public const int BINH_THUNG_PHA_SANH_CHI_GIUA = 21;

    // Lang
    public const int BINH_SAP_BA_CHI = 22;
    public const int BINH_AN_SAP_CA_LANG = 23;

    // Thang trang moi
    public const int BINH_13DONG_MAU = 24;
    public const int BINH_12DONG_MAU = 25;
    public const int BINH_4SAM_CO = 26; // 4 triples

    // MAUBINH_ADV
    public const int BINH_SAM_CO_A_CHI_CUOI = 27;
    public const int BINH_TU_QUY_A_CHI_DAU = 28;
    public const int BINH_TU_QUY_A_CHI_GIUA = 29;
    public const int BINH_THUNG_PHA_SANH_THUONG_CHI_DAU = 30;
    public const int BINH_THUNG_PHA_SANH_THUONG_CHI_GIUA = 31;
    public const int BINH_SANH_HA = 32;
    public const int BINH_SANH_THUONG = 33;
    public const int BINH_THUNG_PHA_SANH_HA = 34;
    public const int BINH_THUNG_PHA_SANH_THUONG = 35;

    /// <summary>
    /// Only mapped to a sprite name in this class; no detector here returns it.
    /// </summary>
    public const int BINH_ARRANGE_LUNG = 99;
    
    #region CHECK CHI LON HON CHI NHO
    /// <summary>
    /// Returns true only when typeChi1 is strictly stronger than typeChi2. Equal types give false.
    /// </summary>
    public static bool isChi1LonHonChi2(int typeChi1, int typeChi2)
    {
        // Listed from weakest to strongest, so a type's index is its strength.
        int[] arrType = {BINH_MAU_THAU, BINH_DOI, BINH_THU, BINH_SAM_CO,
            BINH_SANH, BINH_THUNG, BINH_CU_LU, BINH_TU_QUY, BINH_THUNG_PHA_SANH
        };

        // A type that is not in the table keeps -1 and loses to every listed type, so two unlisted
        // types give false.
        int val1 = -1;
        int val2 = -1;

        for(int i=0;i<arrType.Length;i++)
        {
            if (typeChi1 == arrType[i])
                val1 = i;
            if (typeChi2 == arrType[i])
                val2 = i;
        }

        // Example: BINH_THU (6) has index 2 and BINH_DOI (7) has index 1, so 2 > 1 and the result
        // is true.
        return val1 > val2;        
    }

    /// <summary>
    /// Returns true when lstCardChiLon, the row meant to be stronger, is weaker than lstCardChiNho.
    /// Equal rows give false. The compare helpers rewrite and re-sort both lists in place.
    /// </summary>
    public static bool isLung(List<int> lstCardChiLon, int typeChiLon, List<int> lstCardChiNho, int typeChiNho)
    {
        // For types with no branch below, such as the special hands, both key lists stay empty and
        // the result is false.
        if (typeChiLon == typeChiNho)
        {
            List<int> lstVal1 = new List<int>();
            List<int> lstVal2 = new List<int>();

            if (typeChiLon == BINH_DOI)
            {
                lstVal1 = getCardNumberCompareDoi(lstCardChiLon);
                lstVal2 = getCardNumberCompareDoi(lstCardChiNho);
            }
            else if (typeChiLon == BINH_THU)
            {
                lstVal1 = getCardNumberCompareThu(lstCardChiLon);
                lstVal2 = getCardNumberCompareThu(lstCardChiNho);
            }
            else if (typeChiLon == BINH_SAM_CO)
            {
                lstVal1 = getCardNumberCompareSamCo(lstCardChiLon);
                lstVal2 = getCardNumberCompareSamCo(lstCardChiNho);
            }
            else if (typeChiLon == BINH_SANH || typeChiLon == BINH_THUNG_PHA_SANH)
            {
                lstVal1 = getCardNumberCompareSanh(lstCardChiLon);
                lstVal2 = getCardNumberCompareSanh(lstCardChiNho);
            }
            else if (typeChiLon == BINH_THUNG || typeChiLon == BINH_MAU_THAU)
            {
                lstVal1 = getCardNumberCompareThung(lstCardChiLon);
                lstVal2 = getCardNumberCompareThung(lstCardChiNho);
            }
            else if (typeChiLon == BINH_CU_LU)
            {
                lstVal1 = getCardNumberCompareCulu(lstCardChiLon);
                lstVal2 = getCardNumberCompareCulu(lstCardChiNho);
            }
            else if (typeChiLon == BINH_TU_QUY)
            {
                lstVal1 = getCardNumberCompareTuQuy(lstCardChiLon);
                lstVal2 = getCardNumberCompareTuQuy(lstCardChiNho);
            }

            // Compares the keys from the most significant one down, and the first difference
            // decides. Example: pair keys [5,10,7,2] against [5,10,6,4] differ at index 2, where 7
            // > 6, so the result is false.
            int minCount = Mathf.Min(lstVal1.Count, lstVal2.Count);
            for (int i = 0; i < minCount; i++)
            {
                if (lstVal1[i] > lstVal2[i])
                    return false;
                if (lstVal1[i] < lstVal2[i])
                    return true;
            }

            // All compared keys are equal, so the rows tie, which does not count as weaker.
            return false;
        }
        else
        {
            // With different categories, the result is false only when the stronger row's category
            // is strictly higher.
            if (isChi1LonHonChi2(typeChiLon, typeChiNho))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region CHECK BINH THANG TRANG
    /// <summary>
    /// Tries the 13-card special hands in a fixed priority and returns the first match. Without a
    /// match it returns mau thau holding the whole hand.
    /// </summary>
    public static ChiStatus checkThangTrang(List<int> arrCardId)
    {
        // Read from the shared context on each call; the value "bingnew" enables three extra
        // checks.
        string gameCode = BemContext.GetInstance().currentGameCode;

        // isRongCuon and isSanhRong sort arrCardId in place, so the caller's hand and any returned
        // list come back in ascending order.
        ChiStatus status = isRongCuon(arrCardId);

        if (status.mBinhState == BINH_RONG_CUON)
        {
            return status;
        }

        status = isSanhRong(arrCardId);
        if (status.mBinhState == BINH_SANH_RONG)
        {
            return status;
        }

        // is13DongMau runs before is5Doi1Sam, while is12DongMau runs last of all. Moving either
        // one changes which status wins when a hand fits more than one.
        if (gameCode == "bingnew")
        {
            status = is13DongMau(arrCardId);
            if (status.mBinhState == BINH_13DONG_MAU)
            {
                return status;
            }
        }

        status = is5Doi1Sam(arrCardId);
        if (status.mBinhState == BINH_NAM_DOI_MOT_SAM)
        {
            return status;
        }

        status = isLucPheBon(arrCardId);
        if (status.mBinhState == BINH_LUC_PHE_BON)
        {
            return status;
        }

        status = is3Thung(arrCardId);
        if (status.mBinhState == BINH_BA_THUNG)
        {
            return status;
        }

        status = is3Sanh(arrCardId);
        if (status.mBinhState == BINH_BA_SANH)
        {
            return status;
        }

        if (gameCode == "bingnew")
        {
            status = is4SamCo(arrCardId);
            if (status.mBinhState == BINH_4SAM_CO)
            {
                return status;
            }
        }

        if (gameCode == "bingnew")
        {
            status = is12DongMau(arrCardId);
            if (status.mBinhState == BINH_12DONG_MAU)
            {
                return status;
            }
        }

        // A fresh object, not the shared MauThau, so the caller always gets a non-null card list.
        return new ChiStatus(BINH_MAU_THAU, arrCardId);
    }
    #endregion

    #region CHECK CHI
    /// <summary>
    /// Returns the strongest category the row fits, trying detectors from BINH_THUNG_PHA_SANH down
    /// to BINH_DOI. The five-card detectors reject rows under 5 cards, so a 3-card row can only
    /// match sam co, pair or the fallback. The row must hold at least one card.
    /// </summary>
    public static ChiStatus checkChi(List<int> arrCardId)
    {            
        // This check lifts rank 0 above rank 12, so it catches runs ending on rank 0.
        // isThungPhaSanh2 catches runs that start at rank 0.
        ChiStatus status = isThungPhaSanh(arrCardId);
        if (status.mBinhState == BINH_THUNG_PHA_SANH)
            return status;

        // From here on the detectors sort arrCardId in place.
        status = isThungPhaSanh2(arrCardId);
        if (status.mBinhState == BINH_THUNG_PHA_SANH)
            return status;

        status = isTuQuy(arrCardId);
        if (status.mBinhState == BINH_TU_QUY)
            return status;

        status = isCuLu(arrCardId);
        if (status.mBinhState == BINH_CU_LU)
        {            
            return status;
        }
        
        status = isThung(arrCardId);
        if (status.mBinhState == BINH_THUNG)
        {
            return status;
        }

        status = isSanh(arrCardId);
        if (status.mBinhState == BINH_SANH)
        {            
            return status;
        }

        status = isSanh2(arrCardId);
        if (status.mBinhState == BINH_SANH)
        {
            return status;
        }
                
        // isSamCo checks 3- and 5-card rows. By this point a 5-card row has already been ruled out
        // as four of a kind and full house.
        status = isSamCo(arrCardId);
        if (status.mBinhState == BINH_SAM_CO)
        {
            return status;
        }
        
        status = isThu(arrCardId);
        if (status.mBinhState == BINH_THU)
        {            
            return status;
        }
        
        status = isDoi(arrCardId);
        if (status.mBinhState == BINH_DOI)
        {
           return status;
        }

        // Fallback: picks the highest card on a copy, with ids 0–3 lifted. Example: ids
        // 2,10,20,30,40 give 54 as the largest, which maps back to id 2.
        List<int> newCardId = new List<int>();
        newCardId.AddRange(arrCardId);
        for(int i=0;i<newCardId.Count;i++)
        {
            if(newCardId[i]<4)
            {
                newCardId[i] += 52;
            }
        }
        // The result holds only that one card.
        newCardId.Sort();
        int cardId = newCardId[newCardId.Count - 1];
        if (cardId > 51)
            cardId = cardId - 52;
        List<int> lstCard = new List<int>();
        lstCard.Add(cardId);

        return new ChiStatus(BINH_MAU_THAU, lstCard);
        
    }
    #endregion

    #region CHECK CARD ID

    /// <summary>
    /// Binh sanh rong
    /// </summary>    
    private static ChiStatus isSanhRong(List<int> arrCardId)
    {
        // Sorts the caller's list in place and returns that same list on a match.
        arrCardId.Sort();

        bool bSanhRong = true;
        for(int i=0;i<arrCardId.Count-1;i++)
        {
            int cardId = arrCardId[i];
            int cardId1 = arrCardId[i + 1];

            int number = cardId / 4;
            int number1 = cardId1 / 4;

            // Every neighbour must be exactly one rank higher. For 13 cards that means ranks 0
            // through 12, one card each.
            if(number1 != number + 1)
            {
                bSanhRong = false;
                break;
            }
        }

        if(bSanhRong)
        {
            ChiStatus status = new ChiStatus(BINH_SANH_RONG, arrCardId);
            return status;
        }

        return MaubinhChiChecker.ChiStatus.MauThau;
    }

    /// <summary>
    /// Binh rong cuon
    /// </summary>
    private static ChiStatus isRongCuon(List<int> arrCardId)
    {
        // Sorts the caller's list in place and returns that same list on a match.
        arrCardId.Sort();

        bool bRongCuon = true;
        for (int i = 0; i < arrCardId.Count - 1; i++)
        {
            int cardId = arrCardId[i];
            int cardId1 = arrCardId[i + 1];

            int number = cardId / 4;
            int number1 = cardId1 / 4;

            int suit = cardId % 4;
            int suit1 = cardId1 % 4;

            // Consecutive ranks in the same suit. Example: ids 1,5,9 have ranks 0,1,2, all in suit
            // 1.
            if (number1 != number + 1 || suit != suit1)
            {
                bRongCuon = false;
                break;
            }
        }

        if (bRongCuon)
        {
            ChiStatus status = new ChiStatus(BINH_RONG_CUON, arrCardId);
            return status;
        }

        return MaubinhChiChecker.ChiStatus.MauThau;
    }

    /// <summary>  
    /// Binh 12 dong mau
    /// </summary>    
    private static ChiStatus is12DongMau(List<int> arrCardId)
    {
        // count collects suits 0 and 1 and count2 collects suits 2 and 3.
        int count = 0;
        int count2 = 0;

        for(int i=0;i<arrCardId.Count;i++)
        {
            int cardId = arrCardId[i];

            int suit = cardId % 4;
            if(suit > 1)
            {
                count2++;
            }
            if(suit <= 1)
            {
                count++;
            }                        
        }

        // BINH_LUC_PHE_BON has the value 12 and is used here as a card count. In a 13-card hand,
        // exactly one card falls outside the larger group.
        if (count == BINH_LUC_PHE_BON || count2 == BINH_LUC_PHE_BON)
        {
            arrCardId.Sort();
            ChiStatus status = new ChiStatus(BINH_12DONG_MAU, arrCardId);
            return status;
        }

        return MaubinhChiChecker.ChiStatus.MauThau;
    }

    /// <summary>  
    /// Binh 13 dong mau (tong cong la 13)
    /// </summary>    
    private static ChiStatus is13DongMau(List<int> arrCardId)
    {
        int count = 0;
        int count2 = 0;

        for (int i = 0; i < arrCardId.Count; i++)
        {
            int cardId = arrCardId[i];
            
            int suit = cardId % 4;
            if (suit > 1)
            {
                count2++;
            }
            if (suit <= 1)
            {
                count++;
            }
        }

        // BINH_BA_THUNG has the value 13 and is used here as a card count, so all cards must fall
        // in one suit group.
        if (count == BINH_BA_THUNG || count2 == BINH_BA_THUNG)
        {
            arrCardId.Sort();
            ChiStatus status = new ChiStatus(BINH_13DONG_MAU, arrCardId);
            return status;
        }

        return MaubinhChiChecker.ChiStatus.MauThau;
    }

    /// <summary>  
    /// Binh luc phe bon
    /// </summary>    
    private static ChiStatus isLucPheBon(List<int> arrCardId)
    {
        // Counts pairs greedily over the sorted hand. A matched pair skips both cards, so three of
        // a kind counts as one pair and four of a kind as two.
        int i = 0, count = 0;
        arrCardId.Sort();
        while (i < arrCardId.Count - 1)
        {
            int id0 = i;
            int id1 = i + 1;

            int id_0 = arrCardId[id0];
            int id_1 = arrCardId[id1];

            int num_0 = id_0 / 4;
            int num_1 = id_1 / 4;
            if (num_0 == num_1)
            {
                count++;
                i = i + 2;
            }
            else
            {
                i++;
            }
        }

        // Six pairs are needed. Example: ranks 2,2,4,4,5,5,7,7,8,8,9,9,11 give six pairs.
        if (count == 6)
        {
            arrCardId.Sort();
            ChiStatus status = new ChiStatus(BINH_LUC_PHE_BON, arrCardId);
            return status;
        }

        return MaubinhChiChecker.ChiStatus.MauThau;
    }

    /// <summary>    
    /// Binh 5 doi 1 sam
    /// </summary>
    private static ChiStatus is5Doi1Sam(List<int> arrCardId)
    {
        // Sorts the caller's list in place.
        arrCardId.Sort();
        
        List<int> lstSam = new List<int>();
        for (int i = 0; i < arrCardId.Count-2; i++)
		{
            int cardId = arrCardId[i];
            int cardId1 = arrCardId[i + 1];
            int cardId2 = arrCardId[i + 2];

            int num = cardId / 4;
            int num1 = cardId1 / 4;
            int num2 = cardId2 / 4;

            // Takes the first three same-rank cards in ascending order. With four of a kind, the
            // fourth card stays among the rest.
            if (num == num1 && num == num2)
            {
                lstSam.Add(arrCardId[i]);
                lstSam.Add(arrCardId[i + 1]);
                lstSam.Add(arrCardId[i + 2]);
                break;
            }
		}

        // Without a triple the hand cannot qualify.
        if (lstSam.Count != 3)
        {
            return MaubinhChiChecker.ChiStatus.MauThau;
        }

        int j = 0;
        int count = 0;

        List<int> lstCard = new List<int>();
        // Card ids are unique, so Contains removes exactly the three triple cards.
        foreach (var cardId in arrCardId)
        {
            if (lstSam.Contains(cardId) == false)
            {
                lstCard.Add(cardId);
            }
        }

        // Same greedy pair count as isLucPheBon, run over the 10 remaining cards.
        while (j < lstCard.Count - 1) 
        {
            int id0 = j;
            int id1 = j + 1;
            
            int id_0 = lstCard[id0];
            int id_1 = lstCard[id1];

            int num_0 = id_0 / 4;
            int num_1 = id_1 / 4;
            if (num_0 == num_1)
            {
                count++;
                j = j + 2;
            }
            else
            {
                j++;
            }
        }

        // The result lists the triple first, then the other ten cards in ascending order.
        if (count == 5)
        {
            List<int> lstResult = new List<int>();
            lstResult.AddRange(lstSam);
            lstResult.AddRange(lstCard);
            ChiStatus status = new ChiStatus(BINH_NAM_DOI_MOT_SAM, lstResult);
            return status;
        }

        return MaubinhChiChecker.ChiStatus.MauThau;
    }
    
    /// <summary>
    /// Binh 4 sam co (4 bo sam)
    /// </summary>    
    private static ChiStatus is4SamCo(List<int> arrCardId)
    {
        // Greedy triples over the sorted hand. A match skips three cards, so four of a kind counts
        // once and leaves one card over.
        int i=0, count=0;
        arrCardId.Sort();
        while (i < arrCardId.Count - 2) 
        {
            int id0 = i;
            int id1 = i + 1;
            int id2 = i + 2;

            int id_0 = arrCardId[id0];
            int id_1 = arrCardId[id1];
            int id_2 = arrCardId[id2];

            int num_0 = id_0 / 4;
            int num_1 = id_1 / 4;
            int num_2 = id_2 / 4;
            // Example: ranks 1,1,1,4,4,4,6,6,6,9,9,9,12 give four triples.
            if(num_0 == num_1 && num_1 == num_2)
            {
                count++;
                i = i + 3;
            }
            else
            {
                i++;
            }
        }

        if (count == 4)
        {
            arrCardId.Sort();
            ChiStatus status = new ChiStatus(MaubinhChiChecker.BINH_4SAM_CO, arrCardId);
            return status;
        }

        return MaubinhChiChecker.ChiStatus.MauThau;
    }
    
    /// <summary>
    /// Binh 3 thung (2 chi cuoi thung, 3 thung) - Bing "Ba thung"
    /// </summary>    
    private static ChiStatus is3Thung(List<int> arrCardId)
    {   
        List<SuitStatus> lstSuitStatus = new List<SuitStatus>();
        // Builds one entry for each of suits 0 to 3, including empty ones, so all four counts
        // exist below. Each entry keeps the hand's order.
        for (int i = 0; i <= 3; i++)
        {
            List<int> arr = new List<int>();
            for (int j = 0; j < arrCardId.Count; j++)
            {
                int idxSuit = arrCardId[j] % 4;
                if (i == idxSuit)
                {
                    arr.Add(arrCardId[j]);
                }                
            }
            lstSuitStatus.Add(new SuitStatus(i, arr));
        }

		// Ascending by count, so count0 is the smallest. The test below does not depend on this
		// order.
		lstSuitStatus.Sort(delegate (SuitStatus a, SuitStatus b)
		{
			if (a.numCard > b.numCard)
				return 1;
			else if (a.numCard == b.numCard)
				return 0;
			else
				return -1;
		});

		int count0 = lstSuitStatus[0].numCard;
		int count1 = lstSuitStatus[1].numCard;
		int count2 = lstSuitStatus[2].numCard;
		int count3 = lstSuitStatus[3].numCard;

        // Each suit must fill whole rows of 3 and 5 cards: 0, 3, 5, 8 (3 + 5), 10 (5 + 5) or 13, so
        // its count over whole 5-card rows leaves 0 or 3.
        if (count0 % 5 % 3 == 0 && count1 % 5 % 3 == 0 && count2 % 5 % 3 == 0 && count3 % 5 % 3 == 0)
        {
            List<int> lstResult = new List<int>();
            // Result order is the suit holding the 3-card row first, so the first 3 cards, the next
            // 5 and the last 5 each keep to one suit.
            lstSuitStatus.Sort(delegate (SuitStatus a, SuitStatus b) { return (b.numCard % 5).CompareTo(a.numCard % 5); });
            lstResult.AddRange(lstSuitStatus[0].lstCardId);
            lstResult.AddRange(lstSuitStatus[1].lstCardId);
            lstResult.AddRange(lstSuitStatus[2].lstCardId);
            lstResult.AddRange(lstSuitStatus[3].lstCardId);
            ChiStatus status = new ChiStatus(MaubinhChiChecker.BINH_BA_THUNG, lstResult);
            return status;
        }

        return MaubinhChiChecker.ChiStatus.MauThau;
    }

    /// <summary>
    /// Binh 3 sanh (2 chi cuoi sanh,3 cay sanh)
    /// </summary>
    private static ChiStatus is3Sanh(List<int> arrCardId)
    {
        // Works on a sorted copy, so the caller's list is not changed.
        List<int> lstCardId = new List<int>(arrCardId);
        lstCardId.Sort();

        List<int> lstResult1 = timBoDay(lstCardId, 5);
        List<int> lstResult2 = null;
        List<int> lstResult3 = null;

        // Greedy attempt: two five-card runs, then a three-card run, each taken from the cards
        // left over.
        if (lstResult1 != null)
        {
            foreach (var cardId in lstResult1)
            {
                lstCardId.Remove(cardId);
            }

            lstResult2 = timBoDay(lstCardId, 5);

            if (lstResult2 != null)
            {
                foreach (var cardId in lstResult2)
                {
                    lstCardId.Remove(cardId);
                }

                lstResult3 = timBoDay(lstCardId, 3);
            }
        }

        // The greedy pass can fail on a hand that still splits, so every start rank is tried: s1
        // and s2 from 0 to 9, s3 from 0 to 11, at most 1200 tries.
        if (lstResult1 == null || lstResult2 == null || lstResult3 == null)
        {
            lstResult3 = null;
            // Each loop also stops once lstResult3 is found.
            for (int s1 = 0; s1 <= 9 && lstResult3 == null; s1++)
            {
                for (int s2 = 0; s2 <= 9 && lstResult3 == null; s2++)
                {
                    for (int s3 = 0; s3 <= 11 && lstResult3 == null; s3++)
                    {
                        lstCardId = new List<int>(arrCardId);
                        lstCardId.Sort();
                        // Each try starts from a fresh sorted copy, because timBoDayTu removes the
                        // cards it takes.
                        lstResult1 = timBoDayTu(lstCardId, 5, s1);
                        lstResult2 = lstResult1 == null ? null : timBoDayTu(lstCardId, 5, s2);
                        lstResult3 = lstResult2 == null ? null : timBoDayTu(lstCardId, 3, s3);
                    }
                }
            }
        }

        // The result puts the three-card run first, then the second five-card run, then the first
        // one.
        if (lstResult1 != null && lstResult2 != null && lstResult3 != null)
        {
            List<int> lstResult = new List<int>();
            lstResult.AddRange(lstResult3);
            lstResult.AddRange(lstResult2);
            lstResult.AddRange(lstResult1);

            ChiStatus status = new ChiStatus(MaubinhChiChecker.BINH_BA_SANH, lstResult);
            return status;
        }

        return MaubinhChiChecker.ChiStatus.MauThau;
    }

    /// <summary>
    /// Takes one card for each rank from startNum to startNum + length - 1, wrapping past rank 12
    /// to rank 0. Example: startNum 11 with length 3 takes ranks 11, 12 and 0.
    /// </summary>
    private static List<int> timBoDayTu(List<int> arrCardId, int length, int startNum)
    {
        List<int> lstResult = new List<int>();
        for (int num = startNum; num < startNum + length; num++)
        {
            // The list is sorted, so the lowest-id card of that rank is taken.
            int idx = arrCardId.FindIndex(c => c / 4 == num % 13);
            if (idx < 0)
                return null;
            lstResult.Add(arrCardId[idx]);
            // Taken cards are removed from the caller's list. On a null return, the cards already
            // taken stay removed.
            arrCardId.RemoveAt(idx);
        }
        return lstResult;
    }

    /// <summary>
    /// Tim bo day (bing)
    /// </summary>    
    private static List<int> timBoDay(List<int> arrCardId, int length)
    {
        // Finds the first run of length consecutive ranks, starting from each card in turn. The
        // list must be sorted ascending.
        List<int> lstResult=new List<int>();

        for (int i = 0; i < arrCardId.Count-1; i++)
        {
            lstResult.Clear();
            int cardId = arrCardId[i];
            lstResult.Add(cardId);
            int num = cardId / 4;

            // Cards of the same rank as the current one are skipped, so duplicates do not break
            // the run.
            for (int j = i+1; j < arrCardId.Count; j++)
            {
                int cardId1 = arrCardId[j];
                if(cardId1/4 == num+1)
                {
                    num++;
                    lstResult.Add(cardId1);

                    if(lstResult.Count==length)
                    {
                        break;
                    }
                }
                else
                {

                }
            }

            // A run one card short that ends on rank 12 can be finished with any rank-0 card.
            // Example: ranks 9,10,11,12 plus id 2.
            if(lstResult.Count == length)
            {
                return lstResult;
            }
            else if(lstResult.Count == length-1)
            {
                // In a sorted list, ids 0–3 come before index i.
                if (lstResult[lstResult.Count - 1] / 4 == 12)
                {
                    for (int j = 0; j < i; j++)
                    {
                        int cardId1 = arrCardId[j];
                        if (cardId1 <= 3)
                        {
                            lstResult.Add(cardId1);
                            return lstResult;
                        }
                    }
                }
            }
        }

        return null;
    }

	#region CompareCard

	/// <summary>
	/// Builds pair keys: the pair's rank first, then the other ranks from high to low. Rank 0
	/// counts as 13. No pair gives an empty list.
	/// </summary>
	private static List<int> getCardNumberCompareDoi(List<int> arrCardId)
	{
		List<int> lstNumber = new List<int>();

		// Rewrites the caller's list in place.
		for (int i = 0; i < arrCardId.Count; i++)
		{
			int cardId = arrCardId[i];
			if (cardId <= 3)
			{
				arrCardId[i] = cardId + 52;
			}
		}

		int doiNumber = -1;

		// Descending order, so the first pair found is the highest one.
		arrCardId.Sort(new SortLonDenNhoComparer());

		// Example: ranks 10,7,5,5,2 give [5,10,7,2].
		for (int i = 0; i < arrCardId.Count - 1; i++)
		{
			int cardId = arrCardId[i];
			int cardId1 = arrCardId[i + 1];
			if ((cardId / 4) == (cardId1 / 4))
			{
				doiNumber = (cardId / 4);
				break;
			}
		}
		// Kickers are the cards of any other rank, in descending order.
		if (doiNumber >= 0)
		{
			lstNumber.Add(doiNumber);
			for (int i = 0; i < arrCardId.Count; i++)
			{
				int cardId = arrCardId[i];
				int number = (cardId / 4);
				if (number != doiNumber)
				{
					lstNumber.Add(number);
				}
			}
		}

		return lstNumber;
	}

	/// <summary>
	/// Builds two-pair keys: the higher pair, then the lower pair, then the kickers, with rank 0
	/// counting as 13.
	/// </summary>
	private static List<int> getCardNumberCompareThu(List<int> arrCardId)
	{
		List<int> lstNumber = new List<int>();

		for (int i = 0; i < arrCardId.Count; i++)
		{
			int cardId = arrCardId[i];
			if (cardId <= 3)
			{
				arrCardId[i] = cardId + 52;
			}
		}

		int doiFirst = 0;
		int doiSecond = 0;
		int doiFirstNumber = -1;
		int doiSecondNumber = -1;

		arrCardId.Sort(new SortLonDenNhoComparer());

		bool bExist = false;
		// Example: descending ranks 9,9,4,4,2 give [9,4,2].
		for (int i = 0; i < arrCardId.Count - 1; i++)
		{
			int cardId = arrCardId[i];
			int cardId1 = arrCardId[i + 1];
			if ((cardId / 4) == (cardId1 / 4))
			{
				// The first equal neighbours found set doiFirstNumber. bExist becomes true only
				// after that step, so every later equal step goes to the second pair.
				if (bExist == false)
				{
					doiFirst++;
					doiFirstNumber = cardId / 4;
				}
				else
				{
					doiSecond++;
					doiSecondNumber = cardId / 4;
				}
			}
			if (doiFirst > 0)
			{
				bExist = true;
			}
		}
		// Both pairs must be found, otherwise the list is empty.
		if (doiFirstNumber >= 0 && doiSecondNumber >= 0)
		{
			lstNumber.Add(doiFirstNumber);
			lstNumber.Add(doiSecondNumber);
			for (int i = 0; i < arrCardId.Count; i++)
			{
				int cardId = arrCardId[i];
				int number = (cardId / 4);
				if (number != doiFirstNumber && number != doiSecondNumber)
				{
					lstNumber.Add(number);
				}
			}
		}

		return lstNumber;
	}
	/// <summary>
	/// Builds three-of-a-kind keys: the triple's rank, then the other ranks from high to low, with
	/// rank 0 counting as 13.
	/// </summary>
	private static List<int> getCardNumberCompareSamCo(List<int> arrCardId)
	{
		List<int> lstNumber = new List<int>();

		for (int i = 0; i < arrCardId.Count; i++)
		{
			int cardId = arrCardId[i];
			if (cardId <= 3)
			{
				arrCardId[i] = cardId + 52;
			}
		}

		int samCoNumber = -1;
		int currentNumber = -1;
		int count = 0;

		arrCardId.Sort(new SortLonDenNhoComparer());

		// count counts equal neighbours of the same rank. A new rank starts it at 1.
		for (int i = 0; i < arrCardId.Count - 1; i++)
		{
			int cardId = arrCardId[i];
			int cardId1 = arrCardId[i + 1];
			if ((cardId / 4) == (cardId1 / 4))
			{
				int number = (cardId / 4);
				if (number == currentNumber)
				{
					count++;
					// Three equal neighbours means four cards of the same rank.
					if (count == 3)
					{
						samCoNumber = currentNumber;
						break;
					}
				}
				else
				{
					currentNumber = number;
					count = 1;
				}
			}
		}
		// The leading key is the rank of the last run of equal neighbours. Example: ranks
		// 9,7,7,7,2 give [7,9,2].
		if (currentNumber >= 0)
		{
			lstNumber.Add(currentNumber);
			for (int i = 0; i < arrCardId.Count; i++)
			{
				int cardId = arrCardId[i];
				int number = (cardId / 4);
				if (number != currentNumber)
				{
					lstNumber.Add(number);
				}
			}
		}

		return lstNumber;
	}

	/// <summary>
	/// Builds straight keys as all ranks from high to low. Whether rank 0 is lifted depends on the
	/// game code.
	/// </summary>
	private static List<int> getCardNumberCompareSanh(List<int> arrCardId)
	{
		List<int> lstNumber = new List<int>();

		string gameCode = BemContext.GetInstance().currentGameCode;

		// Under "bingnew" rank 0 is always lifted. Under "bing" it is lifted only when the row has
		// a rank-12 card. Under other codes it is never lifted.
		bool isBigUp = false;
		if (gameCode == "bingnew")
		{
			isBigUp = true;
		}
		else if (gameCode == "bing")
		{
			// The rank-12 test runs on the unlifted ids.
			bool exist = false;
			for (int i = 0; i < arrCardId.Count; i++)
			{
				int cardId = arrCardId[i];
				if ((cardId / 4) == 12)
				{
					exist = true;
					break;
				}
			}
			if (exist)
				isBigUp = true;
		}

		// Example: under "bing", ranks 0,9,10,11,12 give [13,12,11,10,9], while ranks 0,1,2,3,4
		// stay as [4,3,2,1,0].
		if (isBigUp)
		{
			for (int i = 0; i < arrCardId.Count; i++)
			{
				int cardId = arrCardId[i];
				if (cardId <= 3)
				{
					arrCardId[i] = cardId + 52;
				}
			}
		}

		arrCardId.Sort(new SortLonDenNhoComparer());

		for (int i = 0; i < arrCardId.Count; i++)
		{
			int cardId = arrCardId[i];
			int number = cardId / 4;
			lstNumber.Add(number);
		}

		return lstNumber;
	}
	/// <summary>
	/// Keys are every rank from high to low, with rank 0 counting as 13. isLung also uses these for
	/// mau thau rows.
	/// </summary>
	private static List<int> getCardNumberCompareThung(List<int> arrCardId)
	{
		List<int> lstNumber = new List<int>();

		for (int i = 0; i < arrCardId.Count; i++)
		{
			int cardId = arrCardId[i];
			if (cardId <= 3)
			{
				arrCardId[i] = cardId + 52;
			}
		}

		arrCardId.Sort(new SortLonDenNhoComparer());

		for (int i = 0; i < arrCardId.Count; i++)
		{
			int cardId = arrCardId[i];
			lstNumber.Add(cardId / 4);
		}

		return lstNumber;
	}
	/// <summary>
	/// Key is only the triple's rank in a full house, with rank 0 counting as 13. The row needs at
	/// least five cards.
	/// </summary>
	private static List<int> getCardNumberCompareCulu(List<int> arrCardId)
	{
		List<int> lstNumber = new List<int>();

		for (int i = 0; i < arrCardId.Count; i++)
		{
			int cardId = arrCardId[i];
			if (cardId <= 3)
			{
				arrCardId[i] = cardId + 52;
			}
		}

		// Sorts ascending, so the triple is either the first three cards or the last three.
		arrCardId.Sort();

		int cardId_0 = arrCardId[0];
		int cardId_1 = arrCardId[1];
		int cardId_2 = arrCardId[2];
		int cardId_3 = arrCardId[3];
		int cardId_4 = arrCardId[4];

		// Example: ranks 3,3,3,8,8 give [3], and ranks 3,3,8,8,8 give [8].
		if ((cardId_0 / 4) == (cardId_2 / 4) && (cardId_3 / 4) == (cardId_4 / 4))
		{
			lstNumber.Add(cardId_0 / 4);
		}
		if ((cardId_2 / 4) == (cardId_4 / 4) && (cardId_0 / 4) == (cardId_1 / 4))
		{
			lstNumber.Add(cardId_2 / 4);
		}
		return lstNumber;
	}
	/// <summary>
	/// Key is only the rank of the four of a kind, with rank 0 counting as 13. The row needs at
	/// least five cards.
	/// </summary>
	private static List<int> getCardNumberCompareTuQuy(List<int> arrCardId)
	{
		List<int> lstNumber = new List<int>();
		for (int i = 0; i < arrCardId.Count; i++)
		{
			int cardId = arrCardId[i];
			if (cardId <= 3)
			{
				arrCardId[i] = cardId + 52;
			}
		}

		arrCardId.Sort();

		int cardId_0 = arrCardId[0];
		int cardId_3 = arrCardId[3];
		int cardId_1 = arrCardId[1];
		int cardId_4 = arrCardId[4];

		// The four matching cards are either the first four or the last four in ascending order.
		if ((cardId_0 / 4) == (cardId_3 / 4))
		{
			lstNumber.Add(cardId_0 / 4);
		}
		if ((cardId_1 / 4) == (cardId_4 / 4))
		{
			lstNumber.Add(cardId_1 / 4);
		}
		return lstNumber;
	}
	#endregion

	/// <summary>
	/// Thung pha sanh
	/// </summary>
	private static ChiStatus isThungPhaSanh(List<int> arrCardId)
    {
        // Rows under 5 cards get the shared miss.
        if (arrCardId.Count < 5)
        {
            return MaubinhChiChecker.ChiStatus.MauThau;
        }

        // Works on a copy with ids 0–3 lifted, so the caller's list stays unchanged.
        List<int> lstCardId = new List<int>();
        foreach (var cardId in arrCardId)
        {
            int cardId_ = cardId;
            if (cardId_ < 4)
            {
                cardId_ += 52;
            }
            lstCardId.Add(cardId_);
        }
        lstCardId.Sort();
        
        Boolean tpsCheck = true;
        int previousCard = lstCardId[0];
        for (int i = 1; i < lstCardId.Count; i++)
        {
            int currentCard = lstCardId[i];
            // A step of exactly 4 in id means the same suit and the next rank. Example: ids
            // 37,41,45,49,1 become 37,41,45,49,53 and match.
            if (currentCard - previousCard != 4)
            {
                tpsCheck = false;
                break;
            }
            previousCard = currentCard;
        }

        int state = MaubinhChiChecker.BINH_MAU_THAU;

        List<int> lstResult = new List<int>();
        if (tpsCheck)
        {
            state = MaubinhChiChecker.BINH_THUNG_PHA_SANH;

            // Lifted ids are mapped back, so rank 0 stays last in the result.
            for (int j = 0; j < lstCardId.Count; j++)
            {
                if (lstCardId[j] > 51)
                    lstCardId[j] = lstCardId[j] - 52;
            }
            lstResult.AddRange(lstCardId);
        }        
        
        return new ChiStatus(state, lstResult);        
    }

	/// <summary>
	/// Same check without lifting, so runs that start at rank 0 match, e.g. ids 1,5,9,13,17.
	/// </summary>
	private static ChiStatus isThungPhaSanh2(List<int> arrCardId)
	{
		if (arrCardId.Count < 5)
		{
			return MaubinhChiChecker.ChiStatus.MauThau;
		}
		// Sorts the caller's list in place.
		arrCardId.Sort();

		Boolean tpsCheck = true;
		int previousCard = arrCardId[0];
		for (int i = 1; i < arrCardId.Count; i++)
		{
			int currentCard = arrCardId[i];
			if (currentCard - previousCard != 4)
			{
				tpsCheck = false;
				break;
			}
			previousCard = currentCard;
		}

		int state = MaubinhChiChecker.BINH_MAU_THAU;

		List<int> lstResult = new List<int>();
		if (tpsCheck)
		{
			state = MaubinhChiChecker.BINH_THUNG_PHA_SANH;
			lstResult.AddRange(arrCardId);
		}

		return new ChiStatus(state, lstResult);
	}

	/// <summary>
	/// Tu quy
	/// </summary>
	private static ChiStatus isTuQuy(List<int> arrCardId)
    {
        // Sorts the caller's list in place. The four matching cards sit at indexes 0–3 or 1–4.
        if (arrCardId.Count < 5)
        {
            return MaubinhChiChecker.ChiStatus.MauThau;
        }

        arrCardId.Sort();
        int cardId_0 = arrCardId[0];
        int cardId_3 = arrCardId[3];
        int cardId_1 = arrCardId[1];
        int cardId_4 = arrCardId[4];

        int state = MaubinhChiChecker.BINH_MAU_THAU;
        List<int> lstResult = new List<int>();
        // Only one of these two tests can hold, because ids are unique.
        if (cardId_0 / 4 == cardId_3 / 4)
        {
            state = MaubinhChiChecker.BINH_TU_QUY;

            for (int i = 0; i <= 3; i++)
            {
                lstResult.Add(arrCardId[i]);
            }            
        }
        // Indexes 1 to 4 hold the four.
        if (cardId_1 / 4 == cardId_4 / 4)
        {
            state = MaubinhChiChecker.BINH_TU_QUY;

            for (int i = 1; i <= 4; i++)
            {
                lstResult.Add(arrCardId[i]);
            }            
        }

        return new ChiStatus(state, lstResult);        
    }

    /// <summary>
    /// Cu lu
    /// </summary>
    private static ChiStatus isCuLu(List<int> arrCardId)
    {
        // Sorts the caller's list in place and returns every card on a match.
        if(arrCardId.Count<5)
        {
            return MaubinhChiChecker.ChiStatus.MauThau;
        }

        arrCardId.Sort();
        int cardId_0 = arrCardId[0];
        int cardId_1 = arrCardId[1];
        int cardId_2 = arrCardId[2];
        int cardId_3 = arrCardId[3];
        int cardId_4 = arrCardId[4];

        bool bCuLu = false;
        // Either a triple low and a pair high, or a pair low and a triple high.
        if (cardId_0 / 4 == cardId_2 / 4 && cardId_3/4 == cardId_4/4)
        {
            bCuLu = true;
        }
        if (cardId_2 / 4 == cardId_4 / 4 && cardId_0/4 == cardId_1/4)
        {
            bCuLu = true;
        }

        int state = MaubinhChiChecker.BINH_MAU_THAU;
        List<int> lstResult = new List<int>();
        if (bCuLu)
        {
            state = MaubinhChiChecker.BINH_CU_LU;
            lstResult.AddRange(arrCardId);
        }

        return new ChiStatus(state, lstResult);        
    }

    /// <summary>
    /// Thung
    /// </summary>
    private static ChiStatus isThung(List<int> arrCardId)
    {
        if (arrCardId.Count<5)
        {
            return MaubinhChiChecker.ChiStatus.MauThau;
        }

        // Each card's suit is compared with the previous card's suit, so one mismatch ends the
        // check.
        bool bThung = true;
        int cardId_0 = arrCardId[0];
        for(int i=1;i<arrCardId.Count;i++)
        {
            int cardId = arrCardId[i];
            if(cardId % 4 != cardId_0 % 4)
            {
                bThung = false;
                break;
            }
            cardId_0 = cardId;
        }

        int state = MaubinhChiChecker.BINH_MAU_THAU;
        List<int> lstResult = new List<int>();
        if (bThung)
        {
            state = MaubinhChiChecker.BINH_THUNG;
            lstResult.AddRange(arrCardId);
            // Only the copy is sorted; the caller's list keeps its order.
            lstResult.Sort();
        }

        return new ChiStatus(state, lstResult);
    }

    /// <summary>
    /// Sanh
    /// </summary>
    private static ChiStatus isSanh(List<int> arrCardId)
    {
        if (arrCardId.Count < 5)
        {
            return MaubinhChiChecker.ChiStatus.MauThau;
        }

        // Lifted copy: ranks 9–12 plus rank 0 form a run, and the caller's list is not changed.
        List<int> arrCardId2 = new List<int>();
        foreach (var cardId in arrCardId)
        {
            int cardId_ = cardId;
            if (cardId < 4)
            {                
                cardId_ = cardId + 52;
            }
            arrCardId2.Add(cardId_);
        }
        arrCardId2.Sort();

        bool bSanh = true;
        int cardId_0 = arrCardId2[0];
        for (int i = 1; i < arrCardId2.Count; i++)
        {
            int cardId = arrCardId2[i];
            // Only ranks are compared, so suits may differ.
            if (cardId / 4 != cardId_0 / 4 + 1)
            {
                bSanh = false;
                break;
            }
            cardId_0 = cardId;
        }

        int state = MaubinhChiChecker.BINH_MAU_THAU;
        List<int> lstResult = new List<int>();
        if (bSanh)
        {
            state = MaubinhChiChecker.BINH_SANH;
            for(int i=0;i<arrCardId2.Count;i++)
            {
                // Lifted ids are mapped back, so rank 0 ends up last.
                if (arrCardId2[i] > 51)
                    arrCardId2[i] = arrCardId2[i] - 52;
            }
            lstResult.AddRange(arrCardId2);
        }

        return new ChiStatus(state, lstResult);        
    }

    /// <summary>
    /// Unlifted check on the caller's list, sorted in place, so runs that start at rank 0 match.
    /// </summary>
    private static ChiStatus isSanh2(List<int> arrCardId)
    {
        if (arrCardId.Count < 5)
        {
            return MaubinhChiChecker.ChiStatus.MauThau;
        }

        arrCardId.Sort();

        bool bSanh = true;
        int cardId_0 = arrCardId[0];
        for (int i = 1; i < arrCardId.Count; i++)
        {
            int cardId = arrCardId[i];
            if (cardId / 4 != cardId_0 / 4 + 1)
            {
                bSanh = false;
                break;
            }
            cardId_0 = cardId;
        }

        int state = MaubinhChiChecker.BINH_MAU_THAU;
        List<int> lstResult = new List<int>();
        if (bSanh)
        {
            state = MaubinhChiChecker.BINH_SANH;
            lstResult.AddRange(arrCardId);
        }

        return new ChiStatus(state, lstResult);
    }

    /// <summary>
    /// Sam co
    /// </summary>
    private static ChiStatus isSamCo(List<int> arrCardId)
    {
        // Sorts the caller's list in place. Only 3- and 5-card rows can match.
        arrCardId.Sort();

        int state = MaubinhChiChecker.BINH_MAU_THAU;
        List<int> lstResult = new List<int>();
        if (arrCardId.Count == 3)
        {
            int cardId_0 = arrCardId[0];
            int cardId_2 = arrCardId[2];

            if (cardId_0 / 4 == cardId_2 / 4)
            {
                state = MaubinhChiChecker.BINH_SAM_CO;
                lstResult.AddRange(arrCardId);
            }
        }
        else if (arrCardId.Count == 5)
        {
            int cardId_0 = arrCardId[0];
            int cardId_1 = arrCardId[1];
            int cardId_2 = arrCardId[2];
            int cardId_3 = arrCardId[3];
            int cardId_4 = arrCardId[4];

            // Later windows overwrite earlier ones. With no four of a kind, at most one window
            // matches.
            if (cardId_0 / 4 == cardId_2 / 4)
            {
                state = MaubinhChiChecker.BINH_SAM_CO;
                lstResult = new List<int>() { cardId_0, cardId_1, cardId_2 };
            }
            if (cardId_2 / 4 == cardId_4 / 4)
            {
                state = MaubinhChiChecker.BINH_SAM_CO;
                lstResult = new List<int>() { cardId_2, cardId_3, cardId_4 };
            }
            if (cardId_1 / 4 == cardId_3 / 4)
            {
                state = MaubinhChiChecker.BINH_SAM_CO;
                lstResult = new List<int>() { cardId_1, cardId_2, cardId_3 };
            }
        }

        return new ChiStatus(state, lstResult);
    }

    /// <summary>
    /// Thu
    /// </summary>
    private static ChiStatus isThu(List<int> arrCardId)
    {
        // Sorts the caller's list in place.
        int i=0, count=0, count2=0;

        arrCardId.Sort();

        bool bExist2 = false;
        int state = MaubinhChiChecker.BINH_MAU_THAU;
        List<int> lstResult = new List<int>();
        for (i = 0; i < arrCardId.Count - 1; i++) 
        {
            int cardId0 = arrCardId[i];
            int cardId1 = arrCardId[i + 1];

            int num_0 = cardId0 / 4;
            int num_1 = cardId1 / 4;

            // Pairs before the first break in ranks go to count, and later pairs go to count2.
            // Example: ranks 2,2,5,7,7 give count 1 and count2 1.
            if (num_0 == num_1)
            {
                if(bExist2==false)
                {
                    count++;
                    lstResult.Add(cardId0);
                    lstResult.Add(cardId1);
                }
                else
                {
                    count2++;
                    lstResult.Add(cardId0);
                    lstResult.Add(cardId1);
                }
            }
            else if(count>0)
            {
                // Set only after a pair has been seen, so cards that are unpaired before the first
                // pair do not split the groups.
                bExist2 = true;
            }
        }

        // Exactly one pair in each group. A triple gives count 2 and fails here.
        if (count == 1 && count2 == 1)
        {
            state = MaubinhChiChecker.BINH_THU;
        }

        return new ChiStatus(state, lstResult);
    }

    /// <summary>
    /// Doi
    /// </summary>
    private static ChiStatus isDoi(List<int> arrCardId)
    {
        // Sorts the caller's list in place. Only the first pair's two cards go into the result.
        int i = 0, count = 0, count2 = 0;

        arrCardId.Sort();

        bool bExist = false;
        int state = MaubinhChiChecker.BINH_MAU_THAU;
        List<int> lstResult = new List<int>();
        for (i = 0; i < arrCardId.Count - 1; i++)
        {
            int cardId0 = arrCardId[i];
            int cardId1 = arrCardId[i + 1];

            int num_0 = cardId0 / 4;
            int num_1 = cardId1 / 4;

            if (num_0 == num_1)
            {
                if (bExist == false)
                {
                    count++;
                    lstResult.Add(cardId0);
                    lstResult.Add(cardId1);
                }
                else
                {
                    // Later pairs are counted but do not change the result.
                    count2++;
                }
            }
            else if(count>0)
            {
                bExist = true;
            }
        }

        // Also holds for two pairs, so checkChi must run isThu before this.
        if (count == 1)
        {
            state = MaubinhChiChecker.BINH_DOI;
        }

        return new ChiStatus(state, lstResult);
    }

    #endregion

    #region GET ASSET NAME

    /// <summary>
    /// Display text for the nine row categories. Every other value gives an empty string.
    /// </summary>
    public static string getBinhName(int binhState)
    {
        switch (binhState)
        {
            case MaubinhChiChecker.BINH_CU_LU:
                return "Cù lũ"; // Cù lũ
            case MaubinhChiChecker.BINH_DOI:
                return "Đôi"; // Đôi
            case MaubinhChiChecker.BINH_MAU_THAU:
                return "Mậu thầu"; // Mậu thầu
            case MaubinhChiChecker.BINH_SAM_CO:
                return "Sám cô"; // Sám cô
            case MaubinhChiChecker.BINH_SANH:
                return "Sảnh"; // Sảnh
            case MaubinhChiChecker.BINH_THU:
                return "Thú"; // Thú
            case MaubinhChiChecker.BINH_THUNG:
                return "Thùng"; // Thùng
            case MaubinhChiChecker.BINH_THUNG_PHA_SANH:
                return "Thùng phá sảnh"; // Thùng phá sảnh
            case MaubinhChiChecker.BINH_TU_QUY:
                return "Tứ quý"; // Tứ quý
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Sprite name for each category constant declared in this class. Any other value gives an
    /// empty string.
    /// </summary>
    public static string getBinhSpriteName(int binhState)
    {
        switch (binhState)
        {
            case MaubinhChiChecker.BINH_ARRANGE_LUNG:
                return "mb_arrange_lung";

            case MaubinhChiChecker.BINH_NAM_DOI_MOT_SAM:
                return "mb_namdoimotsam";
            case MaubinhChiChecker.BINH_BA_SANH:
                return "mb_basanh"; // Ba sanh
            case MaubinhChiChecker.BINH_BA_THUNG:
                return "mb_bathung"; // Ba thung
            case MaubinhChiChecker.BINH_CU_LU:
                return "mb_culu"; // Cù lũ            
            case MaubinhChiChecker.BINH_CU_LU_CHI_GIUA:
                return "mb_culuchigiua";
            case MaubinhChiChecker.BINH_DOI:
                return  "mb_doi"; // Đôi
            case MaubinhChiChecker.BINH_LUC_PHE_BON:
                return "mb_lucphebon";


            case MaubinhChiChecker.BINH_MAU_THAU:
                return "mb_mauthau"; // Mậu thầu            
            case MaubinhChiChecker.BINH_RONG_CUON:
                return "mb_rongcuon"; // Rong Cuon
            case MaubinhChiChecker.BINH_SAM_CO:
                return "mb_samco"; // Sám cô      
            case MaubinhChiChecker.BINH_SAM_CO_CHI_CUOI:
                return "mb_samcochicuoi";


            case MaubinhChiChecker.BINH_SANH:
                return "mb_sanh"; // Sảnh           
            case MaubinhChiChecker.BINH_SANH_RONG:
                return "mb_sanhrong"; // Sanh rong
            case MaubinhChiChecker.BINH_SAP_BA_CHI:
                return "mb_sapbachi";
            case MaubinhChiChecker.BINH_AN_SAP_CA_LANG:
                return "mb_ansap";
            case MaubinhChiChecker.BINH_THU:
                return "mb_thu"; // Thú
            case MaubinhChiChecker.BINH_THUNG:
                return "mb_thung"; // Thùng

            case MaubinhChiChecker.BINH_THUNG_PHA_SANH:
                return "mb_thungphasanh"; // Thùng phá sảnh
            case MaubinhChiChecker.BINH_THUNG_PHA_SANH_CHI_DAU:
                return "mb_thungphasanhchidau";
            case MaubinhChiChecker.BINH_THUNG_PHA_SANH_CHI_GIUA:
                return "mb_thungphasanhchigiua";
            case MaubinhChiChecker.BINH_TU_QUY:
                return "mb_tuquy"; // Tứ quý
            case MaubinhChiChecker.BINH_TU_QUY_CHI_DAU:
                return "mb_tuquychidau"; // Tứ quý
            case MaubinhChiChecker.BINH_TU_QUY_CHI_GIUA:
                return "mb_tuquychigiua"; // Tứ quý
            case MaubinhChiChecker.BINH_BINH_LUNG:
                return "mb_binhlung";
            case BINH_13DONG_MAU:
                return "mb_13_dongmau";
            case BINH_12DONG_MAU:
                return "mb_12_dongmau";
            case BINH_4SAM_CO:
                return "mb_4_samco";
            // MAUBINH ADV
            case BINH_SAM_CO_A_CHI_CUOI:
                return "mb_samcoatchicuoi";
            case BINH_TU_QUY_A_CHI_DAU:
                return "mb_tuquyatchidau";
            case BINH_TU_QUY_A_CHI_GIUA:
                return "mb_tuquyatchigiua";
            case BINH_THUNG_PHA_SANH_THUONG_CHI_DAU:
                return "mb_thungphasanhthuongchidau";
            case BINH_THUNG_PHA_SANH_THUONG_CHI_GIUA:
                return "mb_thungphasanhthuongchigiua";
            case BINH_SANH_HA:
                return "mb_sanhha";
            case BINH_SANH_THUONG:
                return "mb_sanhthuong";
            case BINH_THUNG_PHA_SANH_HA:
                return "mb_thungphasanhha";
            case BINH_THUNG_PHA_SANH_THUONG:
                return "mb_thungphasanhthuong";
            default:
                return string.Empty;
        }
    }

    #endregion
}
