-- Every table and column that the library reads. The exam database and every question-bank
-- file are made from this one file. QuesId and PaperId are integers: the code compares them
-- unquoted.

create table Exam_List (
    ExamId        text primary key,
    ExamName      text,
    ModeId        text,
    PaperGiveType text,
    StartDate     text,
    EndDate       text,
    State         text,
    TimeSpan      integer,
    TotalScore    integer,
    StoreId       text
);

create table Stdnt_ExamInfo (
    StudentId text,
    ExamId    text
);

create table Mode_List (
    ModeId     text primary key,
    ModeName   text,
    StoreId    text,
    TotalScore integer,
    KnowRange  text
);

create table Mode_Param (
    ModeId    text,
    QuesType  text,
    EasyLevel text,
    KnowRange text,
    Amount    integer,
    Score     real
);

create table Store_QuestionType (
    DM text primary key,
    MC text
);

create table Store_List (
    StoreId  text primary key,
    FileName text
);

create table Store_Questions (
    QuesId    integer primary key,
    QuesType  text,
    KnowRange text,
    Descript  text,
    EasyLevel text,
    imagePath text,
    Option1   text,
    Option2   text,
    Option3   text,
    Option4   text
);

create table Store_OprateStep (
    QuesId       integer,
    OprateCode   integer,
    StepDescript text,
    Param1       text,
    Param2       text
);

create table Store_KownPoint (
    DM text primary key,
    MC text
);

create table Paper_List (
    PaperId   integer primary key,
    paperName text,
    ModeId    text
);

create table Paper_Questions (
    PaperId integer,
    QuesId  integer,
    OrderId integer,
    Score   real
);
