/*
 * Declares the two score kinds and the interface that number and time scores implement, each
 * exposing a numeric Value.
 */
namespace naichilab
{
    public enum ScoreType
    {
        Number,
        Time,
    }

    /// <summary>
    /// スコアを格納
    /// スコアのタイプ、ランキング保存用文字列、表示用文字列を保持する
    /// </summary>
    public interface IScore
    {
        ScoreType Type { get; }
        string TextForSave { get; }
        string TextForDisplay { get; }
        double Value { get; }
    }
}
