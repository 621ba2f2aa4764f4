using System;
using System.Windows.Forms;

namespace SampleApplication
{
   /// <summary>
   /// Shows the sample application that the library is tried on.
   /// </summary>
   public static class Program
   {
      [STAThread]
      public static void Main(string[] args)
      {
         Application.Run(new SampleForm());
      }
   }
}
