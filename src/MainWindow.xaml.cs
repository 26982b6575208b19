/*
 * Fills textBox1 on a button click with one line per row from a TCPAsm.statNET instance, each
 * joining its address, port, PID, process name and state fields with spaces.
 */
using System.Windows;

namespace WpfApp1;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
        TCPAsm.statNET TCPAsm_node;
        TCPAsm.statTCPROW_NET[] rows;
        string text = "";
        TCPAsm_node = new TCPAsm.statNET();
        TCPAsm_node.Dispose();

        TCPAsm_node = new TCPAsm.statNET();
        rows = TCPAsm_node.getstat_tcp();
        int i;
        // Count comes from the first row's size field, so rows needs at least one element.
        for (i = 0; i < rows[0].size; i++)
        {
            text = text + rows[i].LocalAddr + " " + rows[i].LocalPort + " " + rows[i].RemoteAddr + " " + rows[i].RemotePort + " " + rows[i].PID + " " + rows[i].ProcessName + " " + rows[i].Statestr + "\r\n";
        }
        TCPAsm_node.Dispose();
        textBox1.Text = text;
        MessageBox.Show("");

    }
}
