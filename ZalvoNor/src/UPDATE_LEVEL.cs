namespace ZalvoNor {
    /// <summary>
    /// Which top folders a mirror run takes: FULL every one but the excluded ones, APP_CODE App,
    /// SERVER_PLUGIN vendor, STYLE css, font, img, js and public, APP_CODE_STYLE both.
    /// </summary>
    public enum UPDATE_LEVEL {
        FULL,
        APP_CODE,
        SERVER_PLUGIN,
        STYLE,
        APP_CODE_STYLE
    }
}
