/*
 * Requests give their code and write themselves to a NetworkWriter.
 */
namespace Briletro
{
  public abstract class RequestPacketBase
  {
    public abstract RequestCode GetRequestCode();
    
    public abstract void Write(NetworkWriter writer);
  }
}
