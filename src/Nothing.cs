/// <summary>
/// The empty type of the fields that only carry an inspector row, such as [Buttons].
/// </summary>
[System.Serializable]
public class Nothing {
}
