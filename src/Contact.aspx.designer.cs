namespace WebApplication2 {
    
    
    public partial class Contact {
    }
}
