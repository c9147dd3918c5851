/// <summary>
/// Registered for Ajax by pages beside their own type; it offers no methods of its own.
/// </summary>
public class AjaxGeneral
{
}
