public partial class Admin_YX_CheckLogin {
}
