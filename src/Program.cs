using System;
using System.Windows.Forms;

namespace Norrivex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Form1 form1 = new Form1();
            // The constructor sets exit when no user can enter; the window is then not shown.
            if (!form1.exit)
                Application.Run(form1);
        }
    }
}
