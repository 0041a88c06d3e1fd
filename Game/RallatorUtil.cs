/*
 * Static helpers shared across the game. They cover debug printing of lists and mapping VIP level
 * codes to titles, star sprites and the next level. They read the network operator and device ID
 * through the Android Java bridge, build avatar URLs, and pick blind values from StaticData and
 * the balance in BemContext. They also format amounts with dot-grouped digits and K, M or B
 * suffixes, scramble a password around Base64, cut textures to circles, name games from codes, and
 * check BemContext's list of disabled games. The only fields are the VIP constants.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class RallatorUtil
{
    /// <summary>
    /// Builds one string with each item followed by a newline and logs it in a single Debug.Log
    /// call; an empty list logs an empty string.
    /// </summary>
    public static void PrintListString(List<String> lstValue)
    {
        String value = String.Empty;
        for (int i = 0; i < lstValue.Count; i++)
        {
            value += lstValue[i] + "\n";
        }
        Debug.Log(value);
    }
    
    /// <summary>
    /// Same as PrintListString but joins with commas and leaves a trailing one, e.g. {1, 2} logs
    /// "1,2,".
    /// </summary>
    public static void PrintListLong(List<long> lstValue)
    {
        String value = String.Empty;
        for (int i = 0; i < lstValue.Count; i++)
        {
            value += lstValue[i] + ",";
        }
        Debug.Log(value);
    }   
    
    public static void PrintListInt(List<int> lstValue)
    {
        String value = String.Empty;
        for (int i = 0; i < lstValue.Count; i++)
        {
            value += lstValue[i] + ",";
        }
        Debug.Log(value);
    }

    /// <summary>
    /// VIP level codes. Their numeric order is not the rank order: GetNextVipLevel steps through
    /// NORMAL, SILVER, GOLD, DIAMOND, BLACK_DIAMOND, RUBY, JEWEL_RED, EMERALD_RED, EMERALD, QUEEN,
    /// KING, which are codes 0, 3, 2, 1, 4, 5, 6, 7, 8, 9, 10.
    /// </summary>
    const int VIP_JEWEL_RED = 6;
    const int VIP_RUBY = 5;
    const int VIP_BLACK_DIAMOND = 4;
    const int VIP_DIAMOND = 1;
    const int VIP_GOLD = 2;
    const int VIP_SILVER = 3;
    const int VIP_NORMAL = 0;
    const int VIP_EMERALD_RED = 7;
    const int VIP_EMERALD = 8;
    const int VIP_KING = 10;
    const int VIP_QUEEN = 9;

    /// <summary>
    /// Returns the display title for a level code; VIP_NORMAL and any unknown code both get the
    /// default title.
    /// </summary>
    public static String GetVipTittleFromLevel(int vipLevel)
    {
        String title = "Người chơi phổ thông";
        switch (vipLevel)
        {
            case VIP_SILVER:
                title = "Vip Bạc";
                break;
            case VIP_GOLD:
                title = "Vip Vàng";
                break;
            case VIP_DIAMOND:
                title = "Vip Kim cương";
                break;
            case VIP_BLACK_DIAMOND:
                title = "Vip Kim cương đen";
                break;
            case VIP_RUBY:
                title = "Vip Ruby";
                break;
            case VIP_JEWEL_RED:
                title = "Vip Hồng ngọc";
                break;
            case VIP_EMERALD_RED:
                title = "Vip Ngọc lục bảo đỏ";
                break;
            case VIP_EMERALD:
                title = "Vip Ngọc Bích";
                break;
            case VIP_QUEEN:
                title = "Vip Hoàng Hậu";
                break;
            case VIP_KING:
                title = "Vip Hoàng Đế";
                break;
            default:
                title = "Người chơi phổ thông";
                break;
        }
        return title;
    }

    /// <summary>
    /// Gets TelephonyManager through the current Unity activity's getSystemService("phone") and
    /// asks it for the network operator name. A null result becomes an empty string, and any
    /// exception from the Java bridge calls is caught and also gives an empty string.
    /// </summary>
    public static String GetNetworkOperatorName()
    {
        string imeiStr = string.Empty;
        string unityDeviceId = SystemInfo.deviceUniqueIdentifier;
        try
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject telephonyManager = activity.Call<AndroidJavaObject>("getSystemService", "phone");
            string result = telephonyManager.Call<string>("getNetworkOperatorName");
            if (result == null)
                result = string.Empty;
            return result;
        }
        catch (Exception e)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Reads getDeviceId through the same Java bridge path. When lbl is given, it writes both that
    /// ID and Unity's SystemInfo.deviceUniqueIdentifier into the label. If a bridge call throws,
    /// the label is not written and an empty string is returned.
    /// </summary>
    public static String GetDeviceId(UILabel lbl = null)
    {
        string imeiStr = string.Empty;
        string unityDeviceId = SystemInfo.deviceUniqueIdentifier;
        try
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject telephonyManager = activity.Call<AndroidJavaObject>("getSystemService", "phone");
            string imei = telephonyManager.Call<string>("getDeviceId");
            imeiStr = imei;
            if (lbl != null)
                lbl.text = "IMEI:" + imeiStr + " - Unity ID: " + unityDeviceId;
            return imei;
        }
        catch (Exception e)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Maps a level code to starN, where N is the level's place in the GetNextVipLevel order, from
    /// SILVER star1 up to KING star10. VIP_NORMAL gets an empty name, and any unlisted code keeps
    /// the initial star3.
    /// </summary>
    public static String GetVipImageNameFromLevel(int vipLevel)
    {
        String imgName = "star3";
        switch (vipLevel)
        {
            case VIP_NORMAL:
                imgName = string.Empty;
                break;
            case VIP_SILVER:
                imgName = "star1";
                break;
            case VIP_GOLD:
                imgName = "star2";
                break;
            case VIP_DIAMOND:
                imgName = "star3";
                break;
            case VIP_BLACK_DIAMOND:
                imgName = "star4";
                break;
            case VIP_RUBY:
                imgName = "star5";
                break;
            case VIP_JEWEL_RED:
                imgName = "star6";
                break;
            case VIP_EMERALD_RED:
                imgName = "star7";
                break;
            case VIP_EMERALD:
                imgName = "star8";
                break;
            case VIP_QUEEN:
                imgName = "star9";
                break;
            case VIP_KING:
                imgName = "star10";
                break;
        }
        return imgName;
    }

    /// <summary>
    /// Returns the code that follows vipLevel in the order; e.g. 2 (GOLD) gives 1 (DIAMOND).
    /// VIP_KING has no case, so it and any unknown code return the initial VIP_SILVER.
    /// </summary>
    public static int GetNextVipLevel(int vipLevel)
    {
        int nextVip = VIP_SILVER;
        switch (vipLevel)
        {
            case VIP_NORMAL:
                nextVip = VIP_SILVER;
                break;
            case VIP_SILVER:
                nextVip = VIP_GOLD;
                break;
            case VIP_GOLD:
                nextVip = VIP_DIAMOND;
                break;
            case VIP_DIAMOND:
                nextVip = VIP_BLACK_DIAMOND;
                break;
            case VIP_BLACK_DIAMOND:
                nextVip = VIP_RUBY;
                break;
            case VIP_RUBY:
                nextVip = VIP_JEWEL_RED;
                break;
            case VIP_JEWEL_RED:
                nextVip = VIP_EMERALD_RED;
                break;
            case VIP_EMERALD_RED:
                nextVip = VIP_EMERALD;
                break;
            case VIP_EMERALD:
                nextVip = VIP_QUEEN;
                break;
            case VIP_QUEEN:
                nextVip = VIP_KING;
                break;
        }
        return nextVip;        
    }

    /// <summary>
    /// Gives the star sprite one step ahead of GetVipImageNameFromLevel: NORMAL gives star1 and
    /// QUEEN gives star10. VIP_KING and unknown codes get star0.
    /// </summary>
    public static String GetNextVipImageNameFromLevel(int vipLevel)
    {
        String imgName = "star0";
        switch (vipLevel)
        {
            case VIP_NORMAL:
                imgName = "star1";
                break;
            case VIP_SILVER:
                imgName = "star2";
                break;
            case VIP_GOLD:
                imgName = "star3";
                break;
            case VIP_DIAMOND:
                imgName = "star4";
                break;
            case VIP_BLACK_DIAMOND:
                imgName = "star5";
                break;
            case VIP_RUBY:
                imgName = "star6";
                break;
            case VIP_JEWEL_RED:
                imgName = "star7";
                break;
            case VIP_EMERALD_RED:
                imgName = "star8";
                break;
            case VIP_EMERALD:
                imgName = "star9";
                break;
            case VIP_QUEEN:
                imgName = "star10";
                break;
        }
        return imgName;
    }

    /// <summary>
    /// Builds an avatar URL for size w by h, and a null or empty name gives an empty string. The
    /// Facebook check comes before the http check because those URLs also start with http and take
    /// extra type and redirect parameters. Other absolute URLs get width and height appended, while
    /// a bare name becomes prefix/w-h-name.jpg; e.g. name abc at 80 by 80 gives prefix +
    /// "/80-80-abc.jpg".
    /// </summary>
    public static String GenAvatarImageUrl(String avatarImageName, int w, int h)
    {
        if (avatarImageName == null || avatarImageName == string.Empty)
        {
            return string.Empty;
        }
        string preFixAvatarUrl = CommonPreference.GetInstance().GetPrefixUrlAvatar();
        if (avatarImageName.Contains("facebook.com"))
        {
            return string.Format("{0}?type=large&redirect=true&width={1}&height={2}", avatarImageName, w, h);
        }
        if (avatarImageName.StartsWith("http"))
        {
            return string.Format("{0}?width={1}&height={2}", avatarImageName, w, h);
        }
        return string.Format(preFixAvatarUrl + "/{0}-{1}-{2}.jpg", w, h, avatarImageName);
    }

    /// <summary>
    /// Joins the values with ", ", including after the last one: {1, 2} gives "1, 2, ", and an
    /// empty list gives an empty string.
    /// </summary>
    public static string StretchListInt(List<int> lstInt)
    {
        string mesage = string.Empty;
        foreach (var element in lstInt) { mesage = mesage + element + ", "; }
        return mesage;
    }

    /// <summary>
    /// Chooses the blind values for the player. Without StaticData.lstblind it returns a fixed list
    /// of nine values. Otherwise lstblind is a flat list of groups, each closed by -1, where a
    /// group normally reads min, max, then values. A group is chosen when BemContext's balance lies
    /// between min and max, both inclusive. Groups are tried in order, the first match wins, and
    /// null is returned when none matches.
    /// </summary>
    public static List<long> GetListBlind()
    {
        if (StaticData.lstblind == null)
        {
            List<long> lstBlind = new List<long>(new[] { 500L, 2000L, 5000L, 10000L, 30000L, 50000L, 100000L, 150000L, 200000L });
            return lstBlind;
        }
        List<long> result = null;
        List<List<long>> lstBlindRaw = new List<List<long>>();
        List<long> blindRaw = new List<long>();
        // Example: {0, 999, 500, 1000, -1, 1000, 5000, 2000, 4000, -1} yields the groups [0, 999,
        // 500, 1000] and [1000, 5000, 2000, 4000]. With a balance of 1500 the second group matches
        // and {2000, 4000} is returned. Values after the last -1 never join a group.
        for (int i = 0; i < StaticData.lstblind.Count; i++)
        {
            if (StaticData.lstblind[i] != -1)
            {
                blindRaw.Add(StaticData.lstblind[i]);
            }
            else
            {
                // A -1 right after exactly one value does not close the group. Instead, -2 is
                // stored at index 1 and collecting continues, so {7, -1, 300, 600, -1} becomes [7,
                // -2, 300, 600].
                if (blindRaw.Count == 1)
                {
                    blindRaw.Add(-2);
                }
                else
                {
                    lstBlindRaw.Add(blindRaw);
                    blindRaw = new List<long>();
                }
            }
        }

        for (int i = 0; i < lstBlindRaw.Count; i++)
        {
            // A -2 tag at index 1 makes the group match regardless of balance, and its values from
            // index 2 on are returned.
            if (lstBlindRaw[i][1] == -2)
            {
                result = new List<long>();
                for (int j = 2; j < lstBlindRaw[i].Count; j++)
                {
                    result.Add(lstBlindRaw[i][j]);
                }
                return result;
            }
            else
            {
                if (BemContext.GetInstance().balance >= lstBlindRaw[i][0] && BemContext.GetInstance().balance <= lstBlindRaw[i][1])
                {
                    result = new List<long>();
                    for (int j = 2; j < lstBlindRaw[i].Count; j++)
                    {
                        result.Add(lstBlindRaw[i][j]);
                    }
                    return result;
                }
            }
        }
        return result;

    }

    /// <summary>
    /// Copies the bottom-left square of side min(width, height) from sourceTex into a new ARGB32
    /// texture without mipmaps. Pixels within halfSize of the centre are kept and the rest are made
    /// clear. A null source returns null, and sourceTex must be CPU-readable for GetPixel.
    /// </summary>
    public static Texture2D old_CalculateRoundTexture(Texture2D sourceTex)
    {
        if (sourceTex == null)
        {
            return null;
        }
        int width = sourceTex.width, height = sourceTex.height;
        int size = width;
        if (size > height)
        {
            size = height;
        }
        int halfSize = size / 2;
        Texture2D newTexture2d = new Texture2D(size, size, TextureFormat.ARGB32, false);
        float distSquare = (float)(halfSize * halfSize);
        // Integer division places the centre on a whole pixel, e.g. size 101 gives 50.
        float centerX = (float)(size / 2);
        float centerY = (float)(size / 2);
        float border2 = 2;
        float border3 = 3;
        float border4 = 4;
        float couldDistSquare = 0;
        // Squared radii of the edge bands. For size 100 (halfSize 50) they are 2304, 2209 and
        // 2116. A pixel at squared distance 2400 gets alpha 0.8, one at 2250 gets 0.85 and one at
        // 2150 gets 0.9. Pixels at or below 2116 keep their source alpha.
        float minBorder = (halfSize - border2) * (halfSize - border2);
        float midBorder = (halfSize - border3) * (halfSize - border3);
        float maxBorder = (halfSize - border4) * (halfSize - border4);
        for (int y = 0; y < size; y++)
        {
            for (int x = 0; x < size; x++)
            {
                // Squared distances avoid a square root per pixel and compare the same way against
                // the squared radii.
                couldDistSquare = (x - centerX) * (x - centerX) + (y - centerY) * (y - centerY);
                if (distSquare >= couldDistSquare)
                {
                    Color c = sourceTex.GetPixel(x, y);
                    if (couldDistSquare > minBorder)
                    {
                        c.a = 0.8f;
                    }
                    else if (couldDistSquare > midBorder)
                    {
                        c.a = 0.85f;
                    }
                    else if (couldDistSquare > maxBorder)
                    {
                        c.a = 0.9f;
                    }
                    newTexture2d.SetPixel(x, y, c);
                }
                else
                {
                    newTexture2d.SetPixel(x, y, Color.clear);
                }
            }
        }
        newTexture2d.Apply();
        return newTexture2d;
    }

    /// <summary>
    /// Get blind fixed value
    /// </summary>
    /// <param name="myBalance">My balance.</param>
    public static List<long> GetBlindFixedValue(long myBalance)
    {
        return GetListBlind();
    }

    /// <summary>
    /// Divides by 1000 with truncation toward zero before grouping: 1234567 gives "1.234K", 999
    /// gives "0K" and -1500 gives "-1K".
    /// </summary>
    public static String FormatCurrencyToK(long value)
    {
        long valByK = value/1000;
        string valStr = FormatCurrency(valByK);
        return valStr + "K";
    }

    /// <summary>
    /// Groups the digits of the absolute value and prefixes a minus sign, e.g. -1234567 gives
    /// "-1.234.567". Math.Abs throws OverflowException for long.MinValue.
    /// </summary>
    public static string FormatCurrency(long value)
    {
        string valueStr = System.Math.Abs(value) + string.Empty;
        string prefix = value >= 0 ? string.Empty : "-";
        return prefix + FormatCurrency(valueStr);
    }

    /// <summary>
    /// Walks the characters right to left, cutting a chunk every third character and joining chunks
    /// with dots. For "1234567" the result grows as "567", then "234.567", then "1.234.567". An
    /// empty input returns an empty string, and the characters are not checked to be digits.
    /// </summary>
    public static string FormatCurrency(string input)
    {
        string result = string.Empty;
        int currentPost = 0;
        for (int i = input.Length - 1; i >= 0; i--)
        {
            currentPost++;
            // The i == 0 test flushes the leading one or two digits, e.g. the "1" in "1234".
            if (currentPost == 3 || i == 0)
            {
                String temp = input.Substring(i, currentPost);
                if (result == string.Empty)
                {
                    result = temp;
                }
                else
                {
                    result = string.Format("{0}.{1}", temp, result);
                }
                currentPost = 0;
            }
        }
        return result;
    }
    //dung cho Ty
    public static string FormatCurrency(string input, int num, int times)
    {
        // Cuts chunks of num characters from the right. Only the first times joins use a dot
        // (times 0 means every join does), and later chunks are glued on directly. E.g. ("12345",
        // 2, 1) builds "45", then "23.45", then "123.45".
        string result = string.Empty;
        int currentPost = 0;
        int timesNum = 0;
        for (int i = input.Length - 1; i >= 0; i--)
        {
            currentPost++;
            if (currentPost == num || i == 0)
            {
                String temp = input.Substring(i, currentPost);
                if (result == string.Empty)
                {
                    result = temp;
                }
                else
                {
                    if (timesNum < times || times == 0)
                    {
                        result = string.Format("{0}.{1}", temp, result);
                    }
                    else
                    {
                        result = string.Format("{0}{1}", temp, result);
                    }
                    timesNum++;
                }
                currentPost = 0;
            }
        }
        return result;
    }
    //dung cho ty and roundup
    public static string FormatCurrencyForBillion(string input)
    {
        // Inserts a dot before the last two characters, e.g. "12345" gives "123.45". The input
        // needs at least two characters or Substring throws.
        string result = input.Substring(0, input.Length - 2) + "." + input.Substring(input.Length - 2, 2);
        return result;
    }

    /// <summary>
    /// When the magnitude reaches minRoundUp, trailing digits are dropped and a suffix is added
    /// before grouping with FormatCurrency(input, num, times). Smaller values are grouped in threes
    /// with no suffix, e.g. 1234567 below the threshold gives "1.234.567".
    /// </summary>
    public static string FormatCurrencyAndRoundUp(long value, long minRoundUp)
    {
        string prefix = string.Empty;
        if (value < 0)
        {
            prefix = "-";
        }

        string suffix = string.Empty;
        long valPos = System.Math.Abs(value);
        string valStr = string.Empty;
        int num = 3;
        bool confirmTy = false;
        if (valPos >= minRoundUp)
        {
            valStr = valPos.ToString();
            int length = valStr.Length;
            // More than nine digits: keeps all but the last seven and puts one dot before the
            // final two kept digits, e.g. 1234567890 keeps "123" and gives "1.23 B".
            if (length > 9)
            {
                num = 2;
                confirmTy = true;
                valStr = valStr.Substring(0, length - 7);
                suffix = " B";
            }
            else if (length == 9)
            {
                // Exactly nine digits: keeps all but the last four, with one dot before the final
                // two kept digits, e.g. 123456789 keeps "12345" and gives "123.45 M".
                num = 2;
                confirmTy = true;
                valStr = valStr.Substring(0, length - 4);
                suffix = " M";
            }
            else if (length > 6)
            {
                // Seven or eight digits: keeps all but the last four and dots every pair, e.g.
                // 12345678 keeps "1234" and gives "12.34 M".
                num = 2;
                valStr = valStr.Substring(0, length - 4);
                suffix = " M";
            }
            else if (length > 3)
            {
                // Four to six digits: drops the last three and groups in threes, e.g. 123456 gives
                // "123 K".
                num = 3;
                valStr = valStr.Substring(0, length - 3);
                suffix = " K";
            }
        }
        else
        {
            valStr = valPos.ToString();
            suffix = string.Empty;
        }

        return string.Format("{0}{1}{2}",
            prefix,
            FormatCurrency(valStr, num, confirmTy == true ? 1 : 0),
            suffix);
    }

    /// <summary>
    ///  default 100,000,000
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string FormatCurrencyAndRoundUp(long value)
    {
        // With this threshold only values of nine or more digits are shortened, e.g. -250000000
        // gives "-250.00 M".
        return FormatCurrencyAndRoundUp(value, 100000000);
    }

    /// <summary>
    /// Casts each value with (int). In an unchecked context, values outside the int range wrap,
    /// e.g. 4294967297 becomes 1.
    /// </summary>
    public static List<int> ConvertListLongToInt(List<long> lstInput)
    {
        List<int> lstInt = new List<int>();
        foreach (long value in lstInput)
        {
            lstInt.Add((int)value);
        }
        return lstInt;
    }
    public static List<long> ConvertListIntToLong(List<int> lstInput)
    {
        List<long> lstLong = new List<long>();
        foreach (int value in lstInput)
        {
            lstLong.Add((long)value);
        }
        return lstLong;
    }
    /// <summary>
    /// Maps a game code to its full display name with exact, case-sensitive comparisons; any other
    /// code, including null, gives "Unknown game".
    /// </summary>
    public static String GetGameTitleFromCode(String gameCode)
    {
        if (gameCode == "bacay")
        {
            return "Ba cây thường";
        }
        else if (gameCode == "phom")
        {
            return "Phỏm";
        }
        else if (gameCode == "tienlenmb")
        {
            return "Tiến lên miền Bắc";
        }
        else if (gameCode == "tienlenmn")
        {
            return "Tiến lên miền Nam";
        }
        else if (gameCode == "tienlenmnnhatantat")
        {
            return "TLMN nhất ăn tất";
        }
        else if (gameCode == "solotienlenmn")
        {
            return "TLMN SOLO";
        }
        else if (gameCode == "tienlenmndc")
        {
            return "TLMN đếm lá";
        }
        else if (gameCode == "lieng")
        {
            return "Liêng";
        }
        else if (gameCode == "lieng9p")
        {
            return "Liêng 9 người";
        }
        else if (gameCode == "bing")
        {
            return "Mậu binh";
        }
        else if (gameCode == "sam")
        {
            return "Xâm";
        }
        else if (gameCode == "bacaychuong")
        {
            return "Ba cây chương";
        }
        else if (gameCode == "solotienlenmndc")
        {
            return "TLMN đếm lá SOLO";
        }
        else if (gameCode == "sololieng")
        {
            return "Liêng SOLO";
        }
        else if (gameCode == "solophom")
        {
            return "Phỏm SOLO";
        }
        else if (gameCode == "solosam")
        {
            return "Xâm SOLO";
        }
        else if (gameCode == "poker")
        {
            return "Poker";
        }
        else if (gameCode == "xocdia")
        {
            return "Xóc đĩa";
        }
        else if (gameCode == "xito")
        {
            return "Xì tố";
        }
        else if (gameCode == "baucua")
        {
            return "Bầu cua";
        }
        else if (gameCode == "catte")
        {
            return "Cát tê";
        }
        else if (gameCode == "taixiu")
        {
            return "Tài xỉu";
        }
        else if (gameCode == "bingnew")
        {
            return "Mb chi át";
        }
        else if (gameCode == "xoso")
        {
            return "Xổ số";
        }

        return "Unknown game";
    }

    /// <summary>
    /// Same codes as GetGameTitleFromCode, with shorter labels for some, e.g. tienlenmb gives TLMB.
    /// Unmatched codes also give "Unknown game".
    /// </summary>
    public static String GetShortGameTitleFromCode(String gameCode)
    {
        if (gameCode == "bacay")
        {
            return "Ba cây";
        }
        else if (gameCode == "phom")
        {
            return "Phỏm";
        }
        else if (gameCode == "tienlenmb")
        {
            return "TLMB";
        }
        else if (gameCode == "tienlenmn")
        {
            return "TLMN";
        }
        else if (gameCode == "tienlenmnnhatantat")
        {
            return "TLMN Nhất ăn tất";
        }
        else if (gameCode == "solotienlenmn")
        {
            return "TLMN Solo";
        }
        else if (gameCode == "tienlenmndc")
        {
            return "TLMN DL";
        }
        else if (gameCode == "lieng")
        {
            return "Liêng";
        }
        else if (gameCode == "lieng9p")
        {
            return "Liêng 9 người";
        }
        else if (gameCode == "bing")
        {
            return "Mậu binh";
        }
        else if (gameCode == "sam")
        {
            return "Xâm";
        }
        else if (gameCode == "bacaychuong")
        {
            return "Ba cây chương";
        }
        else if (gameCode == "solotienlenmndc")
        {
            return "TLMN DL Solo";
        }
        else if (gameCode == "sololieng")
        {
            return "Liêng Solo";
        }
        else if (gameCode == "solophom")
        {
            return "Phỏm Solo";
        }
        else if (gameCode == "solosam")
        {
            return "Xâm Solo";
        }
        else if (gameCode == "poker")
        {
            return "Poker";
        }
        else if (gameCode == "xito")
        {
            return "Xì tố";
        }
        else if (gameCode == "xocdia")
        {
            return "Xóc đĩa";
        }
        else if (gameCode == "baucua")
        {
            return "Bầu cua";
        }
        else if (gameCode == "catte")
        {
            return "Cát tê";
        }
        else if (gameCode == "taixiu")
        {
            return "Tài xỉu";
        }
        else if (gameCode == "bingnew")
        {
            return "MB chi át";
        }
        else if (gameCode == "xoso")
        {
            return "Xổ số";
        }
        return "Unknown game";
    }


    /// <summary>
    /// Uses the first character of seedCode's decimal form as the shift, e.g. 4821 gives 4. It
    /// rotates the password with TransBase64String, Base64-encodes its UTF-8 bytes and rotates the
    /// encoded text again by the same shift.
    /// </summary>
    public static string EncryptNew(string password, int seedCode)
    {
        string strSeedCode = seedCode + string.Empty;
        // A negative seedCode makes this character '-', and int.Parse then throws FormatException.
        string strSeedCodeChange = strSeedCode[0] + string.Empty;
        int seedCodeChange = int.Parse(strSeedCodeChange);
        string seedPass = password;
        seedPass = TransBase64String(seedPass, seedCodeChange);
        string baseString = Base64Encode(seedPass);
        baseString = TransBase64String(baseString, seedCodeChange);
        return baseString;
    }

    /// <summary>
    /// Rotates all but the last two characters right by trans places. Input of exactly four
    /// characters comes back unchanged. E.g. ("abcdef", 1) turns "abcd" into "dabc", giving
    /// "dabcef". With two characters the rotated part is empty and the input is returned as is.
    /// </summary>
    public static string TransBase64String(string input, int trans)
    {
        string newinput = input;
        if (input.Length != 4)
        {
            int partEncrypt = input.Length - 2;
            char[] output = new char[partEncrypt];

            for (int i = 0; i < partEncrypt; i++)
            {
                char character = newinput[i];

                int newIndex = (i + trans) % partEncrypt;


                // In C# a negative trans gives a negative remainder, so partEncrypt is added back;
                // e.g. i 0, trans -1 and partEncrypt 4 give -1, then 3.
                if (newIndex < 0)
                    newIndex = newIndex + partEncrypt;

                output[newIndex] = character;
            }
            // The tail kept after the rotated part is the final two characters.
            newinput = new string(output) + input.Substring(partEncrypt);
        }


        return newinput;
    }

    public static string Base64Encode(string plainText)
    {
        var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
        return System.Convert.ToBase64String(plainTextBytes);
    }

    /// <summary>
    /// Builds a texture in which pixels inside the circle of radius r around (cx, cy) are sampled
    /// bilinearly from sourceTex at the matching pixel centre, and all other pixels are clear. The
    /// single loop index maps to row y = i / w and column x = i - y * w, e.g. w 4 and i 6 give x 2,
    /// y 1.
    /// </summary>
    public static Texture2D CalculateTexture(int h, int w, float r, float cx, float cy, Texture2D sourceTex)
    {

        Texture2D destTex = new Texture2D(h, w);

        for (int i = 0; i < h * w; i++)
        {

            int y = Mathf.FloorToInt((float)i / (float)w);
            int x = Mathf.FloorToInt((float)i - (float)y * (float)w);
            // The >= keeps pixels at distance exactly r.
            if (r * r >= (x - cx) * (x - cx) + (y - cy) * (y - cy))
            {
                destTex.SetPixel(x, y, sourceTex.GetPixelBilinear((x + 0.5f) / w, (y + 0.5f) / h));
            }
            else
            {
                destTex.SetPixel(x, y, Color.clear);
            }


        }
        // Apply uploads the SetPixel changes to the GPU; without it the texture keeps showing its
        // initial contents.
        destTex.Apply();
        return destTex;
    }

    /// <summary>
    /// True only when an entry of BemContext's lstDisableGame equals game exactly; a null list
    /// means nothing is disabled.
    /// </summary>
    public static bool DisableGame(string game)
    {
        if(BemContext.GetInstance ().lstDisableGame == null)
        {
            return false;
        }
        for (int i = 0; i < BemContext.GetInstance().lstDisableGame.Count; i++)
        {
            if (BemContext.GetInstance().lstDisableGame[i].Equals(game))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Formats the username.
    /// </summary>
    /// <returns>The username.</returns>
    /// <param name="username">Username.</param>
    public static string FormatUsername(string username)
    {
        // Names longer than ten characters (the value of VIP_KING) are cut to their first ten plus
        // "...", e.g. "abcdefghijkl" gives "abcdefghij...".
        if (username.Length > VIP_KING)
        {
            return username.Substring(0, VIP_KING) + "...";
        }
        return username;
    }

    /// <summary>
    /// True for names of at least five characters that start with "fb" and whose third character is
    /// a digit from 0 to 8, such as "fb123". "fbabc" and "fb9xx" return false.
    /// </summary>
    public static bool IsFacebookUser(string username)
    {
        if (username.Length < 5)
        {
            return false;
        }
        if (!username.StartsWith("fb"))
        {
            return false;
        }
        char[] lst1 = username.ToCharArray();
        char[] lst2 = "012345678".ToCharArray();
        char c1 = lst1[2];
        foreach (char c2 in lst2)
        {
            if (c2.Equals(c1))
            {
                return true;
            }
        }
        return false;
    }

    public static float GenRandomFloat(float from, float to)
    {
        return UnityEngine.Random.Range(from, to);
    }

    /// <summary>
    /// Unity's integer Random.Range excludes its maximum, so the bounds are scaled by 100 and the
    /// draw is divided back down. For (1, 3) it draws from 100 to 398, giving 1, 2 or 3. When to is
    /// not above from, from is returned.
    /// </summary>
    public static int GetRandomInt(int from, int to)
    {
        if (to <= from)
        {
            return from;
        }
        int mulipInt = from * 100;
        int maxInt = (to + 1) * 100 - 1;
        int valueRandom = UnityEngine.Random.Range(mulipInt, maxInt);
        int realValue = valueRandom / 100;
        return realValue;
    }

    /// <summary>
    /// The integer overload of Random.Range gives 0 to 99, so percent 30 succeeds for 30 of the 100
    /// equally likely values. Percent 0 or less never succeeds, and 100 or more always does.
    /// </summary>
    public static bool GetAChance(int percent)
    {

        float valueRandom = UnityEngine.Random.Range(0, 100);
        if (valueRandom < percent)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fades an NGUI widget in from transparent to opaque over duration seconds, and an object with
    /// none of the three widget types is left alone. An existing TweenAlpha is reset to its start,
    /// so a repeated call replays the fade instead of adding a second tween.
    /// </summary>
    public static void AddAlphaEffectToObject(GameObject go, float duration = 0.6f)
    {
        UITexture uiTexture = go.GetComponent<UITexture>();
        UISprite uiSprite = go.GetComponent<UISprite>();
        UI2DSprite ui2DSprite = go.GetComponent<UI2DSprite>();
        if (uiTexture == null && uiSprite == null && ui2DSprite == null)
        {
            return;
        }
        TweenAlpha tweenAlpha = go.GetComponent<TweenAlpha>();
        if (tweenAlpha == null)
        {
            tweenAlpha = go.AddComponent<TweenAlpha>();
        }
        else
        {
            tweenAlpha.ResetToBeginning();
        }
        tweenAlpha.from = 0;
        tweenAlpha.to = 1;
        tweenAlpha.duration = duration;
        tweenAlpha.PlayForward();
    }

    /// <summary>
    /// Treats value as milliseconds since the Unix epoch. The result has Kind Unspecified, so no
    /// time-zone conversion is applied.
    /// </summary>
    public static DateTime ConvertLongToDateTime(long value)
    {
        TimeSpan span = TimeSpan.FromMilliseconds(value);
        DateTime dtTime = new System.DateTime(1970, 1, 1) + span;
        return dtTime;
    }

    /// <summary>
    /// Splits a three-digit number into hundreds, tens and units, e.g. 425 gives {4, 2, 5}. From
    /// 1000 up, everything above the tens goes into the first entry, e.g. 1425 gives {14, 2, 5}.
    /// </summary>
    public static int[] GetDiceValueFromInt(int value)
    {
        int firstDice = value / 100;
        int secondDice = (value % 100) / 10;
        int thirdDice = (value % 100) % 10;
        return new int[] { firstDice, secondDice, thirdDice };
    }

    /// <summary>
    /// Returns true unless some entry of lstDisableGame contains "transferKoin". A null or empty
    /// list also returns true and logs a debug line.
    /// </summary>
    public static bool IsHideKoinTransfer()
    {
        if (!IsContainInStupidList("transferKoin", true))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlike DisableGame, this matches substrings, so any entry that merely contains game counts.
    /// The debug flag only controls the log line for a null or empty list.
    /// </summary>
    private static bool IsContainInStupidList(string game, bool debug = false)
    {
        List<string> lstDisable = BemContext.GetInstance().lstDisableGame;
        if (lstDisable == null || lstDisable.Count == 0)
        {
            if (debug)
            {
                Debug.Log("----- Null lst disable game");
            }
            return false;
        }
        for (int i = 0; i < lstDisable.Count; i++)
        {
            string gameDis = lstDisable[i];
            if (gameDis.Contains(game))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// When a current scene object exists, sets its mOnChangeScene flag before asking Unity to load
    /// sceneName.
    /// </summary>
    public static void LoadScene(String sceneName)
    {
        if (BemContext.GetInstance().mCurrentScence != null)
        {
            BemContext.GetInstance().mCurrentScence.mOnChangeScene = true;
        }
        Application.LoadLevel(sceneName);
    }
}
