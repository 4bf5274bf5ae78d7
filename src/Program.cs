/*
 * Runs the form, which renders the whole image in its constructor.
 */
using System;
using System.Windows.Forms;

namespace 座標変換3D
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
