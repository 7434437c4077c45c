namespace Protocols
{
}
