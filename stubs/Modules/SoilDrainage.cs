// Stand-in for the soil drainage module: the program only checks its version.
