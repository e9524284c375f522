/*
 * A single constant giving zero as the default channel value.
 */
namespace CaltaDex.UI
{
    /// <summary>
    /// システムSEの既定チャンネル
    /// </summary>
    public static class SoundDefaultValueState
    {
        public const int Normal = 0;
    }
}
