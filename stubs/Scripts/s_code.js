// Stand-in for the analytics vendor's s_code.js, which can't be had here: it defines the global
// `s` whose properties OmnitureUrlProcessor.Render sets; s.t() sends nothing and returns "".
var s = { t: function () { return ""; } };
