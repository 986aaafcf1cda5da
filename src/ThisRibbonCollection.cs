namespace dalrato
{
    partial class ThisRibbonCollection
    {
    }
}
