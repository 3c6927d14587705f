var exampleSite = "PromoNet example site";
