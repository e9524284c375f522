/// <summary>
/// 式を計算して計算結果を返す
/// </summary>
public static class Calculator
{
    /// <summary>
    /// ミリ秒を秒に変換して返却
    /// </summary>
    public static float GetCalcMillisecond(int timeValue)
    {
        // Floating-point division, for example 1500 becomes 1.5 seconds.
        float retTimeValue = (float)timeValue/1000;
        return retTimeValue;
    }

    /// <summary>
    /// 数値をミリ秒に変換
    /// </summary>
    public static int ConversionMillisecond(float timeValue)
    {
        float retTimeValue = timeValue * 1000;
        // Truncates toward zero, for example 0.0019 seconds becomes 1 millisecond.
        return (int)retTimeValue;
    }

    /// <summary>
    /// 割合を求める
    /// </summary>
    /// <param name="value">1～99の数字</param>
    public static float ConvertPercentage(int value)
    {
        // For example, 25 becomes 0.25; values outside the documented range are not clamped.
        float result = (float)value / 100;
        return result;
    }
}
