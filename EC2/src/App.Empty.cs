using System.Windows;
using BraveRex.Serialize;
using EC2.Data;
using System.Resources;
using System.Windows.Controls;
using EC2.Forms;
using Microsoft.Win32;

namespace EC2
{
    public partial class App : Application
    {
    }
}
