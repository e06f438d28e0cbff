/*
 * Offers step, enter and exit logging calls; each method returns without doing anything.
 */
using System.Runtime.CompilerServices;

namespace sydaZo
{
  public class ActiveInformationLogger
  {
    public void ChangeStep(string msg, params object[] args)
    {
    }

    public void Enter(bool bl, string msg, params object[] args)
    {
    }

    public void Exit()
    {
    }
  }
}
