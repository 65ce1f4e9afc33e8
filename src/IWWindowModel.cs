/// <summary>
/// Base of the window models: the state a window's controller fills and its view shows. A
/// controller makes a new one each time its window is shown (CreateModel).
/// </summary>
public class IWWindowModel
{
}
