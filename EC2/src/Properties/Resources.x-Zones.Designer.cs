namespace EC2.Properties {
    public partial class Resources {
        
        public static string x {
            get {
                return ResourceManager.GetString("x", resourceCulture);
            }
        }
        
        public static string X0 {
            get {
                return ResourceManager.GetString("X0", resourceCulture);
            }
        }
        
        public static string X0Material {
            get {
                return ResourceManager.GetString("X0Material", resourceCulture);
            }
        }
        
        public static string XC1 {
            get {
                return ResourceManager.GetString("XC1", resourceCulture);
            }
        }
        
        public static string XC1Material {
            get {
                return ResourceManager.GetString("XC1Material", resourceCulture);
            }
        }
        
        public static string XC2 {
            get {
                return ResourceManager.GetString("XC2", resourceCulture);
            }
        }
        
        public static string XC2Material {
            get {
                return ResourceManager.GetString("XC2Material", resourceCulture);
            }
        }
        
        public static string XC4 {
            get {
                return ResourceManager.GetString("XC4", resourceCulture);
            }
        }
        
        public static string XC4Material {
            get {
                return ResourceManager.GetString("XC4Material", resourceCulture);
            }
        }
        
        public static string XD1 {
            get {
                return ResourceManager.GetString("XD1", resourceCulture);
            }
        }
        
        public static string XD1Material {
            get {
                return ResourceManager.GetString("XD1Material", resourceCulture);
            }
        }
        
        public static string XD3 {
            get {
                return ResourceManager.GetString("XD3", resourceCulture);
            }
        }
        
        public static string XD3Material {
            get {
                return ResourceManager.GetString("XD3Material", resourceCulture);
            }
        }
        
        public static string XL0MustBeLessThanL0 {
            get {
                return ResourceManager.GetString("XL0MustBeLessThanL0", resourceCulture);
            }
        }
        
        public static string xlo {
            get {
                return ResourceManager.GetString("xlo", resourceCulture);
            }
        }
        
        public static string XS2 {
            get {
                return ResourceManager.GetString("XS2", resourceCulture);
            }
        }
        
        public static string XS2Material {
            get {
                return ResourceManager.GetString("XS2Material", resourceCulture);
            }
        }
        
        public static string y {
            get {
                return ResourceManager.GetString("y", resourceCulture);
            }
        }
        
        public static string yd {
            get {
                return ResourceManager.GetString("yd", resourceCulture);
            }
        }
        
        public static string Ydirection {
            get {
                return ResourceManager.GetString("Ydirection", resourceCulture);
            }
        }
        
        public static string yk {
            get {
                return ResourceManager.GetString("yk", resourceCulture);
            }
        }
        
        public static string z {
            get {
                return ResourceManager.GetString("z", resourceCulture);
            }
        }
        
        public static string Zdirection {
            get {
                return ResourceManager.GetString("Zdirection", resourceCulture);
            }
        }
        
        public static string zero {
            get {
                return ResourceManager.GetString("zero", resourceCulture);
            }
        }
        
        public static string Zone {
            get {
                return ResourceManager.GetString("Zone", resourceCulture);
            }
        }
        
        public static string Zones {
            get {
                return ResourceManager.GetString("Zones", resourceCulture);
            }
        }
    }
}
