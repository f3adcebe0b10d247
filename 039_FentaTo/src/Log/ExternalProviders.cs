namespace FentaTo.Log
{
}
