/// <summary>
/// Visitor contract whose one method receives a PrintBand.
/// </summary>
public interface IVisitor
{
    void Visit(PrintBand band);
}
