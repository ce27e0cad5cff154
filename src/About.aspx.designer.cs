namespace WebApplication2 {
    
    
    public partial class About {
    }
}
