/*
 * Holds one static download manager and one resource loader, which every caller of the two
 * accessors shares.
 */
using UnityEngine;

public class GlobalInstance  {

    private static ResourceDownManager resourceDownManager = new ResourceDownManager();
    private static ResourceLoader resourceLoader = new ResourceLoader();

    public static ResourceDownManager GetResourceDownManager(){

        return resourceDownManager;
    }


    public static ResourceLoader ResourceLoader(){
        return resourceLoader;
    }
}
