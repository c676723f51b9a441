using DrabeTra;

public partial class Admin_prosx_list
{
}
