/* Hex loaders that SimBMUpdate sends to a board, byte by byte, before it writes the board's flash
   (frmMain.sendHexloader reads the array named for the board up to its closing brace).
   Placeholder contents: the boards' own loader programs are not part of these sources. */

unsigned char manikinIhexLoader[] = {
    0x4D, 0x4C, 0x44, 0x52
};

unsigned char manikinIhexLoaderSMMB[] = {
    0x53, 0x4C, 0x44, 0x52
};

unsigned char linkIhexLoader[] = {
    0x4C, 0x49, 0x4C, 0x44
};

unsigned char linkAMDIhexLoader[] = {
    0x4C, 0x41, 0x4C, 0x44
};
