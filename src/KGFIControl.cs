/// <summary>
/// A renderable control exposing its name and visibility.
/// </summary>
public interface KGFIControl
{
  void                Render();
  string              GetName();
  bool                IsVisible();
}
